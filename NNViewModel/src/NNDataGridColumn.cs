/*
 * Builds checkbox and text DataGrid columns in code; both go through Bind, so each column's
 * binding path names one property of the row and its binding mode follows the read-only flag.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace NNViewModel
{
    /// <summary>
    /// Builds DataGrid columns in code, each bound to one property of the row by name.
    /// </summary>
    public static class NNDataGridColumn
    {
        public static DataGridColumn CheckBoxColumn(string header, string path, double width, bool canUserSort, bool isReadOnly)
        {
            return new DataGridCheckBoxColumn { Header = header, Binding = Bind(path, isReadOnly), Width = width, CanUserSort = canUserSort, IsReadOnly = isReadOnly };
        }

        public static DataGridColumn TextColumn(string header, string path, double width, bool canUserSort, bool isReadOnly)
        {
            return new DataGridTextColumn { Header = header, Binding = Bind(path, isReadOnly), Width = width, CanUserSort = canUserSort, IsReadOnly = isReadOnly };
        }

        static Binding Bind(string path, bool isReadOnly)
        {
            // Read-only gives OneWay, so the row property needs no setter; otherwise TwoWay, and
            // PropertyChanged pushes each keystroke or tick to the row at once instead of when the
            // cell loses focus.
            return new Binding(path) { Mode = isReadOnly ? BindingMode.OneWay : BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
        }
    }
}
