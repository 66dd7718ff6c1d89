/*
 * Code-behind for the stock search grid: a selection change scrolls the chosen row into view, and
 * a double-click runs the view model's apply command.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace RalleLor.Products.Parts
{
  /// <summary>
  /// Interaction logic for SearchStockView.xaml
  /// </summary>
  public partial class SearchStockView
  {
    public SearchStockView()
    {
      InitializeComponent();
    }

    private void OnDataGridSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // A cleared selection gives null, so scrolling is skipped then.
      if (sender is DataGrid dg && dg.SelectedItem != null)
      {
        dg.ScrollIntoView(dg.SelectedItem);
      }
    }

    private void OnDataGridMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // A double-click picks the row, as Select does.
      var model = DataContext as NNViewModel.ElementViewModel;
      // If the data context is not that view model, nothing runs.
      if (model?.ApplyCommand.CanExecute(null) == true) model.ApplyCommand.Execute(null);
    }
  }
}
