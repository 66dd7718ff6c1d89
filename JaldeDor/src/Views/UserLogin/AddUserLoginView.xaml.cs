/*
 * Window for one database's user logins; the XAML-set AddUserLoginViewModel receives the window
 * through Add, and the item constructor runs after that and then creates the list for the given
 * database.
 */
using System.Windows;

namespace JaldeDor.Views.UserLogin
{
    /// <summary>
    /// Interaction logic for AddUserLoginView.xaml
    /// </summary>
    public partial class AddUserLoginView : Window
    {
        public AddUserLoginView()
        {
            InitializeComponent();
            DataModel.Add(this);
        }

        public AddUserLoginView(DatabaseItem item) : this()
        {
            DataModel.UpdateView(item);
        }

        public AddUserLoginViewModel DataModel => DataContext as AddUserLoginViewModel;
    }
}
