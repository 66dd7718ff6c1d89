using System.Windows;

namespace RalleLor.Products.Parts
{
    /// <summary>
    /// Interaction logic for AddPartView.xaml
    /// </summary>
    public partial class AddPartView : Window
    {
        public AddPartView()
        {
            InitializeComponent();
        }
    }
}
