/*
 * Keeps the list's selected item scrolled into view each time the selection changes in the parts
 * view.
 */
using System.Windows.Controls;


namespace RalleLor.Products.Parts
{
  /// <summary>
  /// Interaction logic for PartsView.xaml
  /// </summary>
  public partial class PartsView
  { 
    public PartsView()
    {
      InitializeComponent();
    }

    private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Events from anything other than a ListView are ignored.
      if (sender is ListView lv) lv.ScrollIntoView(lv.SelectedItem);
    }
  }
}
