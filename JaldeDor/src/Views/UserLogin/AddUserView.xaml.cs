/*
 * Dialog for one user's credentials; after InitializeComponent the window hands itself to its
 * XAML-set AddUserViewModel through Add.
 */
using System.Windows;

namespace JaldeDor.Views.UserLogin
{
    /// <summary>
    /// Interaction logic for AddUserView.xaml
    /// </summary>
    public partial class AddUserView : Window
    {
        public AddUserView()
        {
            InitializeComponent();
            (DataContext as AddUserViewModel).Add(this);
        }
    }
}
