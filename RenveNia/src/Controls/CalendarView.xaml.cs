using System.Windows.Controls;

namespace RenveNia.Controls
{
    /// <summary>
    /// Interaction logic for CalendarView.xaml: the month grid and the week of hourly slots of a
    /// CalendarViewModel, which is joined to this control when it becomes the DataContext.
    /// </summary>
    public partial class CalendarView : UserControl
    {
        public CalendarView()
        {
            InitializeComponent();
            DataContextChanged += (s, e) => (e.NewValue as CalendarViewModel)?.Add(this);
        }
    }
}
