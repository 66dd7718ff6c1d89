using System.Windows;

namespace DorsaZa.FTPMobileSMS
{
    /// <summary>
    /// Interaction logic for AddMobileView.xaml
    /// </summary>
    public partial class AddMobileView : Window
    {
        public AddMobileView()
        {
            InitializeComponent();
        }
    }
}
