using System.Windows;

namespace RalleLor.Products.InventoryStock
{
    /// <summary>
    /// Interaction logic for InventoryStockView.xaml
    /// </summary>
    public partial class InventoryStockView : Window
    {
        public InventoryStockView()
        {
            InitializeComponent();
        }
    }
}
