using System.Windows;

namespace RalleLor.Custormer
{
    /// <summary>
    /// Interaction logic for SelectCustormerView.xaml
    /// </summary>
    public partial class SelectCustormerView : Window
    {
        public SelectCustormerView()
        {
            InitializeComponent();
        }
    }
}
