/*
 * Code-behind for the similar-product lookup screen; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views
{
    public partial class ConsultarProdutoSimilarFichaView : UserControl
    {
        public ConsultarProdutoSimilarFichaView()
        {
            InitializeComponent();
        }
    }
}
