using System.Windows;

namespace RalleLor.Communication
{
    /// <summary>
    /// Interaction logic for FTPMobileSMS.xaml
    /// </summary>
    public partial class FTPMobileSMS : Window
    {
        public FTPMobileSMS()
        {
            InitializeComponent();
        }
    }
}
