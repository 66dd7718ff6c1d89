using System.Windows;

namespace RalleLor.Custormer
{
    /// <summary>
    /// Interaction logic for CustomerDetailView.xaml
    /// </summary>
    public partial class CustomerDetailView : Window
    {
        public CustomerDetailView()
        {
            InitializeComponent();
        }
    }
}
