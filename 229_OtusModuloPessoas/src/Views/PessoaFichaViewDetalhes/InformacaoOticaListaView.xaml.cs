/*
 * Code-behind for a XAML view that derives from CustomCrudUserControl rather than UserControl; the
 * constructor only loads its markup.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Pessoas.Views.PessoaFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for InformacaoOticaListaView.xaml
    /// </summary>
    public partial class InformacaoOticaListaView : CustomCrudUserControl
    {
        public InformacaoOticaListaView()
        {
            InitializeComponent();
        }
    }
}
