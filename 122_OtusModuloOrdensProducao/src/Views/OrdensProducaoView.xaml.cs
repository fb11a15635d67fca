using System.Windows.Controls;
namespace Otus.Modulo.OrdensProducao.Views
{
    /// <summary>
    /// Interaction logic for OrdensProducaoView.xaml
    /// </summary>
    public partial class OrdensProducaoView : UserControl
    {
        /// <summary>
        /// Host view for production orders; plain UserControl.
        /// </summary>
        public OrdensProducaoView()
        {
            InitializeComponent();
        }
    }
}
