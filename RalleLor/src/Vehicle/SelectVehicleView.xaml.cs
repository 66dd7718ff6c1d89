/*
 * Code-behind for a vehicle picker whose grid keeps the selected row in view and turns a
 * double-click into the view model's ApplyCommand, checking CanExecute first so that a
 * double-click does nothing while that command is disabled.
 */
namespace RalleLor.Vehicle
{
    /// <summary>
    /// Interaction logic for SelectVehicleView.xaml
    /// </summary>
    public partial class SelectVehicleView
    {
        public SelectVehicleView()
        {
            InitializeComponent();
        }

        private void OnDataGridSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Returns early when the selection is cleared, since there is no row to scroll to.
            if (!(sender is System.Windows.Controls.DataGrid dataGrid) || dataGrid.SelectedItem == null)
                return;

            dataGrid.ScrollIntoView(dataGrid.SelectedItem);
        }

        private void OnDataGridMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double-click picks the row, as Select does.
            var model = DataContext as NNViewModel.ElementViewModel;
            if (model?.ApplyCommand.CanExecute(null) == true) model.ApplyCommand.Execute(null);
        }
    }
}
