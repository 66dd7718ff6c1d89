using System.Windows.Controls;

namespace CynoRel.Editor
{
    /// <summary>
    /// Interaction logic for SkinEditorView.xaml: a layout's print preview and, for those who may
    /// edit it, its XAML text beside a live preview.
    /// </summary>
    public partial class SkinEditorView : UserControl
    {
        public SkinEditorView()
        {
            InitializeComponent();
        }
    }
}
