/*
 * Code-behind for the relation detail view, a custom user control whose constructor only loads the
 * XAML layout and its bindings.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Otus.Modulo.RelacoesProdutoFornecedor.Views.RelacaoProdutoFornecedorFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for RelacaoProdutoFornecedorView.xaml
    /// </summary>
    public partial class RelacaoProdutoFornecedorView : CustomUserControl
    {
        public RelacaoProdutoFornecedorView()
        {
            InitializeComponent();
        }
    }
}
