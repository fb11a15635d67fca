/*
 * Code-behind for a CustomCrudUserControl subclass whose constructor does nothing beyond loading
 * its XAML-defined content.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views.Estoques.Lotes
{
    public partial class LoteFichaManutencaoDetalheView : CustomCrudUserControl
    {
        #region Construtores
        public LoteFichaManutencaoDetalheView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
