using System.Windows;

namespace RenveNia
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : Window
    {
        public MainView()
        {
            InitializeComponent();
            (DataContext as MainViewModel).Add(this);
        }
    }
}
