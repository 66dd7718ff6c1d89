using System.Windows.Controls;

namespace CynoRel.Editor.PrinterInt
{
    /// <summary>
    /// Interaction logic for PrintPreviewCtrl.xaml: the pages of a PrintPreviewCtrlModel.
    /// </summary>
    public partial class PrintPreviewCtrl : UserControl
    {
        public PrintPreviewCtrl()
        {
            InitializeComponent();
        }
    }
}
