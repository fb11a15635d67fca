/*
 * Code-behind that only loads the control's XAML through InitializeComponent. Any further
 * behaviour comes from CustomCrudUserControl or from the markup.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.Views.ConhecimentoTransporteEletronicoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for MovimentacaoReferenciadaListaView.xaml
    /// </summary>
    public partial class MovimentacaoReferenciadaListaView : CustomCrudUserControl
    {
        public MovimentacaoReferenciadaListaView()
        {
            InitializeComponent();
        }
    }
}
