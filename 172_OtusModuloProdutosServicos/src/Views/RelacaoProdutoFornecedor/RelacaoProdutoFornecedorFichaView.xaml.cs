/*
 * Code-behind for a WPF user control that adds no logic of its own and only builds its markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.RelacaoProdutoFornecedor
{
    /// <summary>
    /// Interaction logic for RelacaoProdutoFornecedorFichaView.xaml
    /// </summary>
    public partial class RelacaoProdutoFornecedorFichaView : UserControl
    {
        public RelacaoProdutoFornecedorFichaView()
        {
            // Creates the elements and bindings declared in the XAML.
            InitializeComponent();
        }
    }
}
