using System.Windows;

namespace RalleLor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Edit boxes update their source as the user types; a number box keeps the text as
            // typed ("12.") instead of showing back the parsed value ("12"), so that a decimal
            // point can be typed.
            FrameworkCompatibilityPreferences.KeepTextBoxDisplaySynchronizedWithTextProperty = false;
        }
    }
}
