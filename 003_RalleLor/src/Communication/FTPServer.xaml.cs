using System.Windows;

namespace RalleLor.Communication
{
    /// <summary>
    /// Interaction logic for FTPServer.xaml
    /// </summary>
    public partial class FTPServer : Window
    {
        public FTPServer()
        {
            InitializeComponent();
        }
    }
}
