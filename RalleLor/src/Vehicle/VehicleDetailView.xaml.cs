using System.Windows;

namespace RalleLor.Vehicle
{
    /// <summary>
    /// Interaction logic for VehicleDetailView.xaml
    /// </summary>
    public partial class VehicleDetailView : Window
    {
        public VehicleDetailView()
        {
            InitializeComponent();
        }
    }
}
