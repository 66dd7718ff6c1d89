using System.Windows;

namespace RalleLor.Appointment
{
    /// <summary>
    /// Interaction logic for NewAppointmentView.xaml
    /// </summary>
    public partial class NewAppointmentView : Window
    {
        public NewAppointmentView()
        {
            InitializeComponent();
        }
    }
}
