using System.Linq;
using System.Windows;

namespace NNViewModel.Windows
{
    /// <summary>
    /// Shows windows as dialogs over the active window.
    /// </summary>
    public static class WindowService
    {
        /// <summary>
        /// A given model becomes the DataContext and, when it is an ElementViewModel, is joined to
        /// the window. The result is the DataApplied of the window's model, or the window's own
        /// DialogResult when its model is not an ElementViewModel.
        /// </summary>
        public static bool ShowDialog(object dialog, object model)
        {
            var window = (Window)dialog;
            if (model != null)
            {
                window.DataContext = model;
            }
            var elementModel = window.DataContext as ElementViewModel;
            elementModel?.Add(window);

            if (window.Owner == null)
            {
                window.Owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != window);
            }
            var result = window.ShowDialog();
            return elementModel?.DataApplied ?? result == true;
        }
    }
}
