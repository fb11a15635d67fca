/*
 * Tab for the shift closing check. It passes a fixed heading, a description line and the main view
 * model shown inside the tab to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Mensagens;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoConferenciaFechamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TurnoConferenciaFechamentoAbaViewModel(IViewModelPrincipal viewModel)
            : base(
                  "CONFERÊNCIA DE FECHAMENTO",
                  "Conferência do fechamento de turno",
                  viewModel
            ) { }
    }
}
