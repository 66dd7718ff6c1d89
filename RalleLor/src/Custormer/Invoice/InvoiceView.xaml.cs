using System.Windows;

namespace RalleLor.Custormer.Invoice
{
    /// <summary>
    /// Interaction logic for InvoiceView.xaml
    /// </summary>
    public partial class InvoiceView : Window
    {
        public InvoiceView()
        {
            InitializeComponent();
        }
    }
}
