/*
 * Code-behind for the relation edit screen; it only loads the XAML layout, and the list view model
 * opens it by its type name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Otus.Modulo.RelacoesProdutoFornecedor.Views
{
    /// <summary>
    /// Interaction logic for RelacaoProdutoFornecedorFichaAtualizarView.xaml
    /// </summary>
    public partial class RelacaoProdutoFornecedorFichaAtualizarView : UserControl
    {
        public RelacaoProdutoFornecedorFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
