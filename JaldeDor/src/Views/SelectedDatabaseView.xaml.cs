using System.Windows;

namespace JaldeDor.Views
{
    /// <summary>
    /// Interaction logic for SelectedDatabaseView.xaml
    /// </summary>
    public partial class SelectedDatabaseView : Window
    {
        public SelectedDatabaseView()
        {
            InitializeComponent();
        }
    }
}
