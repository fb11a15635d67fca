/*
 * Code-behind for the shift movement list, built on the shared CRUD user control base class; the
 * constructor only loads the XAML markup.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.UserControls;
using Otus.Infraestrutura.ViewModels;
namespace Otus.Modulo.Turnos.Views.TurnoFichaViewDetalhes
{
    public partial class TurnoMovimentacaoListaView : CustomCrudUserControl 
    {
        public TurnoMovimentacaoListaView() 
        {
            InitializeComponent();
        }
    }
}
