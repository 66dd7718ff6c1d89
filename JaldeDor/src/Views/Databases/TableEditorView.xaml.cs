/*
 * Editor window for a table: once InitializeComponent has applied the XAML, its DataContext must
 * be a TableEditorViewModel, or DataModel is null and the Add call throws.
 */
using System.Windows;

namespace JaldeDor.Views.Databases
{
    /// <summary>
    /// Interaction logic for TableEditorView.xaml
    /// </summary>
    public partial class TableEditorView : Window
    {
        public TableEditorView()
        {
            InitializeComponent();
            DataModel.Add(this);
        }

        public TableEditorViewModel DataModel => DataContext as TableEditorViewModel;
    }
}
