using System.Windows;

namespace RalleLor.Custormer.Invoice
{
    /// <summary>
    /// Interaction logic for InvoiceCollectionView.xaml
    /// </summary>
    public partial class InvoiceCollectionView : Window
    {
        public InvoiceCollectionView()
        {
            InitializeComponent();
        }
    }
}
