using System.Windows;
using DorsaZa.FTPServer;

namespace RalleLor.Communication
{
    /// <summary>
    /// Interaction logic for FTPServer.xaml
    /// </summary>
    public partial class FTPServer : Window
    {
        public FTPServer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A tree's selection cannot be bound, so the chosen folder is handed to the model.
        /// </summary>
        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (DataContext is FTPServerViewModel model) model.SelectedItem = e.NewValue as FTPRootTreeNode;
        }
    }
}
