using System.Threading.Tasks;
using System.Windows;
using JaldeDor;
using JaldeDor.Views.UserLogin;
using NNViewModel;
using RalleLor.Appointment;
using RalleLor.DataModel;

namespace RalleLor
{
    /// <summary>
    /// The main window: the login panel until a user has logged in, then the week's bookings. A
    /// login puts DataSource on the chosen database, which sends the LoginNotification that sets
    /// the ribbon.
    /// </summary>
    public class MainViewModel : ElementViewModel
    {
        public MainViewModel()
        {
            UserLogin = new UserLoginViewModel(ValidLogin);

            // Before a login the database list of the login panel is read again; after it, the
            // data moves onto the newly selected database.
            NavigationMessenger.Register<DatabaseSelectionChangedNotification>(this, async n =>
            {
                if (Appointments == null) await UserLogin.UpdateView();
                else await Open(n.Item);
            });
            NavigationMessenger.Register<UpdateMainViewNotification>(this, n => NavigationMessenger.Send(new BookAppointmentView()));
        }

        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            await UserLogin.UpdateView();
        }

        private async void ValidLogin(DatabaseItem databaseItem)
        {
            await Open(databaseItem);
        }

        /// <summary>
        /// The calendar is made once the tables exist; later it reloads its bookings.
        /// </summary>
        private async Task Open(DatabaseItem databaseItem)
        {
            await DataSource.Initialise(databaseItem);
            UserLogin.ShowUserLogin = Visibility.Collapsed;
            if (Appointments == null)
            {
                Appointments = new BookAppointmentViewModel();
            }
            else
            {
                NavigationMessenger.Send(new BookAppointmentView());
            }
        }

        public UserLoginViewModel UserLogin { get; }

        public BookAppointmentViewModel Appointments
        {
            get => GetValue<BookAppointmentViewModel>();
            set => SetValue(value);
        }
    }
}
