using System.Windows.Controls;

namespace Otus.Modulo.Kits.Views
{
    /// <summary>
    /// Interaction logic for KitFichaAdicionarView.xaml
    /// </summary>
    public partial class KitFichaAdicionarView : UserControl
    {
        /// <summary>
        /// All behaviour lives in the shared FichaBasePersistir control and the bound view model.
        /// </summary>
        public KitFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
