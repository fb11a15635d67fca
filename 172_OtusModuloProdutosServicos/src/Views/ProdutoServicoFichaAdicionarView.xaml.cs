/*
 * Code-behind for the add-product form; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views
{
    public partial class ProdutoServicoFichaAdicionarView : UserControl
    {
        public ProdutoServicoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
