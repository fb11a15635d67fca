/*
 * Code-behind for the update-product form; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views
{
    public partial class ProdutoServicoFichaAtualizarView : UserControl
    {
        public ProdutoServicoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
