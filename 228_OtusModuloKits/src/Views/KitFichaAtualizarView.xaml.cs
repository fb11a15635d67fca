using System.Windows.Controls;

namespace Otus.Modulo.Kits.Views
{
    /// <summary>
    /// Interaction logic for KitFichaAtualizarView.xaml
    /// </summary>
    public partial class KitFichaAtualizarView : UserControl
    {
        /// <summary>
        /// All behaviour lives in the shared FichaBasePersistir control and the bound view model.
        /// </summary>
        public KitFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
