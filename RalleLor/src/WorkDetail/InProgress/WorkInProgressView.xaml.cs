/*
 * Code-behind for a window whose grid scrolls the selected row into view and passes the
 * double-clicked row to the view model's OpenInvoiceCommand.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalleLor.WorkDetail.InProgress
{
    public partial class WorkInProgressView : Window
    {
        public WorkInProgressView()
        {
            InitializeComponent();
        }

        private void OnDataGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataGrid dataGrid && dataGrid.SelectedItem != null)
            {
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
            }
        }

        /// <summary>
        /// Sends the grid's current SelectedItem as the command parameter, without asking
        /// CanExecute first.
        /// </summary>
        private void OnDataGridMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double-click opens the job sheet of the row.
            (DataContext as WorkInProgressViewModel)?.OpenInvoiceCommand.Execute(((DataGrid)sender).SelectedItem);
        }
    }
}
