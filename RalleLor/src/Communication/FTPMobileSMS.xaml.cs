using System.Windows;
using System.Windows.Controls;
using RalleLor.Communication.CustomerReminder;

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

        /// <summary>
        /// A DataGrid's columns cannot be bound, so a reminder list's own columns are put in.
        /// </summary>
        private void OnReminderGridDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var grid = (DataGrid)sender;
            grid.Columns.Clear();
            if (!(e.NewValue is ReminderListViewModel model)) return;
            foreach (var column in model.ColumnCollection)
            {
                grid.Columns.Add(column);
            }
        }
    }
}
