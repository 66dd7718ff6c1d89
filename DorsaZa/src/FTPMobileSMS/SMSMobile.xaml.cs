using System.Windows;

namespace DorsaZa.FTPMobileSMS
{
    /// <summary>
    /// Interaction logic for SMSMobile.xaml
    /// </summary>
    public partial class SMSMobile : Window
    {
        public SMSMobile()
        {
            InitializeComponent();
        }
    }
}
