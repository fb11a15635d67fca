/*
 * Code-behind that loads the XAML of a list view built on the shared CustomCrudUserControl base.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.AgrupamentoQuartos.Views.AgrupamentoQuartoFichaViewDetalhes
{
    public partial class PeriodoPrecoListaView : CustomCrudUserControl
    {
        public PeriodoPrecoListaView()
        {
            this.InitializeComponent();
        }
    }
}
