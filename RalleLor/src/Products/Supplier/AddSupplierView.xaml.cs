using System.Windows;

namespace RalleLor.Products.Supplier
{
    /// <summary>
    /// Interaction logic for AddSupplierView.xaml
    /// </summary>
    public partial class AddSupplierView : Window
    {
        public AddSupplierView()
        {
            InitializeComponent();
        }
    }
}
