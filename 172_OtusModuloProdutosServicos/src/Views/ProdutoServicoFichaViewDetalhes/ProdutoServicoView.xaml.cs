/*
 * Code-behind for a view derived from the shared CustomUserControl base. It does nothing beyond
 * loading its markup.
 */
using DevExpress.Xpf.Editors;
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.ProdutoServicoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for ProdutoServicoView.xaml
    /// </summary>
    public partial class ProdutoServicoView : CustomUserControl
    {
        public ProdutoServicoView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
