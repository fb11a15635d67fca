/*
 * Code-behind for a CustomUserControl view that only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.DavOs.DavOsFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for DavOsView.xaml
    /// </summary>
    public partial class DavOsView : CustomUserControl
    {
        public DavOsView()
        {
            // Builds the element tree declared in the matching XAML.
            InitializeComponent();
        }
    }
}
