/*
 * Window code-behind that loads its markup and then registers itself with the view-model set as
 * its DataContext. It expects that DataContext to be a DatabaseCollectionViewModel.
 */
using System.Windows;

namespace JaldeDor.Views
{
    /// <summary>
    /// Interaction logic for DatabaseCollectionView.xaml
    /// </summary>
    public partial class DatabaseCollectionView : Window
    {
        public DatabaseCollectionView()
        {
            InitializeComponent();
            DataModel.Add<DatabaseCollectionView>(this);
        }

        DatabaseCollectionViewModel DataModel { get { return DataContext as DatabaseCollectionViewModel; } }
    }
}
