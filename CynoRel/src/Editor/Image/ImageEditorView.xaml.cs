using System.Windows;

namespace CynoRel.Editor.Image
{
    /// <summary>
    /// Interaction logic for ImageEditorView.xaml
    /// </summary>
    public partial class ImageEditorView : Window
    {
        public ImageEditorView()
        {
            InitializeComponent();
        }
    }
}
