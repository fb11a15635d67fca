/*
 * Passes the fixed title and subtitle of the shift-movements tab to the base tab class, for the
 * given main view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class TurnoMovimentacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TurnoMovimentacaoAbaViewModel(IViewModelPrincipal viewModel) : base("TURNO MOVIMENTAÇÕES", "Movimentações do turno",  viewModel)
        {
        }
    }
}
