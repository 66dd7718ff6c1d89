using System.Windows;

namespace RalleLor.Staff.Holiday
{
    /// <summary>
    /// Interaction logic for HolidayView.xaml
    /// </summary>
    public partial class HolidayView : Window
    {
        public HolidayView()
        {
            InitializeComponent();
        }
    }
}
