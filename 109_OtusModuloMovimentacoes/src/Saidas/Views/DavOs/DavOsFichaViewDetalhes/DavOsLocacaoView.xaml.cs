/*
 * Code-behind for a view derived from CustomUserControl, holding no behavior of its own.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.DavOs.DavOsFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for DavOsLocacaoView.xaml
    /// </summary>
    public partial class DavOsLocacaoView : CustomUserControl
    {
        public DavOsLocacaoView()
        {
            // Loads the paired XAML so the declared controls are built.
            InitializeComponent();
        }
    }
}
