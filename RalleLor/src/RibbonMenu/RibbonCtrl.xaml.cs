/*
 * Builds the ribbon control from its XAML, then registers it with the RibbonViewModel found in its
 * DataContext.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace RalleLor.RibbonMenu
{
    /// <summary>
    /// Interaction logic for RibbonCtrl.xaml
    /// </summary>
    public partial class RibbonCtrl : UserControl
    {
        public RibbonCtrl() : base()
        {
            InitializeComponent();
            (DataContext as RibbonViewModel).Add<RibbonCtrl>(this);
        }
    }
}
