using System.Windows;

namespace JaldeDor.Views.Databases
{
    /// <summary>
    /// Interaction logic for CopyDataTableView.xaml
    /// </summary>
    public partial class CopyDataTableView : Window
    {
        public CopyDataTableView()
        {
            InitializeComponent();
        }
    }
}
