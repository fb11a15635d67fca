/*
 * Code-behind for a WPF user control that adds no logic of its own and only builds its markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.ProdutoServicoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for CodigoBarrasAlternativoView.xaml
    /// </summary>
    public partial class CodigoBarrasAlternativoView : UserControl
    {
        public CodigoBarrasAlternativoView()
        {
            // Creates the elements and bindings declared in the XAML.
            InitializeComponent();
        }
    }
}
