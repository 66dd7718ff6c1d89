using System.Windows;

namespace RalleLor.Staff.Holiday
{
    /// <summary>
    /// Interaction logic for BookHolidayView.xaml
    /// </summary>
    public partial class BookHolidayView : Window
    {
        public BookHolidayView()
        {
            InitializeComponent();
        }
    }
}
