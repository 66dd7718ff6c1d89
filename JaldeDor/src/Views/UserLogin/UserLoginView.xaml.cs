using System.Windows;
using System.Windows.Controls;

namespace JaldeDor.Views.UserLogin
{
    /// <summary>
    /// Interaction logic for UserLoginView.xaml: the login panel on a UserLoginViewModel.
    /// </summary>
    public partial class UserLoginView : UserControl
    {
        public UserLoginView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A PasswordBox cannot be bound, so its text is handed to the model as it is typed.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is UserLoginViewModel model) model.Password = ((PasswordBox)sender).Password;
        }
    }
}
