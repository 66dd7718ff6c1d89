using System.Windows;

namespace RalleLor.Staff
{
    /// <summary>
    /// Interaction logic for StaffDetailView.xaml
    /// </summary>
    public partial class StaffDetailView : Window
    {
        public StaffDetailView()
        {
            InitializeComponent();
        }
    }
}
