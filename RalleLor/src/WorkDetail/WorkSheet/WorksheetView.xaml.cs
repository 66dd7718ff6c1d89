using System.Windows;

namespace RalleLor.WorkDetail.WorkSheet
{
    /// <summary>
    /// Interaction logic for WorksheetView.xaml
    /// </summary>
    public partial class WorksheetView : Window
    {
        public WorksheetView()
        {
            InitializeComponent();
        }
    }
}
