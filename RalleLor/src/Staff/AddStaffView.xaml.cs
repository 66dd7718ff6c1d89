using System.Windows;

namespace RalleLor.Staff
{
    /// <summary>
    /// Interaction logic for AddStaffView.xaml
    /// </summary>
    public partial class AddStaffView : Window
    {
        public AddStaffView()
        {
            InitializeComponent();
        }
    }
}
