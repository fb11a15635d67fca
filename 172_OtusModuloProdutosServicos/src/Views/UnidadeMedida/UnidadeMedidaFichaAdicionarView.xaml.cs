/*
 * Code-behind for the add-unit-of-measure form; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.UnidadeMedida
{
    public partial class UnidadeMedidaFichaAdicionarView : UserControl
    {
        public UnidadeMedidaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
