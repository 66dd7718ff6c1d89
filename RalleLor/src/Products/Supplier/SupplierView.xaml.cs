using System.Windows;

namespace RalleLor.Products.Supplier
{
    /// <summary>
    /// Interaction logic for SupplierView.xaml
    /// </summary>
    public partial class SupplierView : Window
    {
        public SupplierView()
        {
            InitializeComponent();
        }
    }
}
