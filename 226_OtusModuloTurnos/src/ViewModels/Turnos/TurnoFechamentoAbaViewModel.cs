/*
 * Passes the fixed title and subtitle of the shift-closing tab to the base tab class, around the
 * given main view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class TurnoFechamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TurnoFechamentoAbaViewModel(IViewModelPrincipal viewModel) : base("FECHAMENTO DE TURNO", "Dados para fechamento de turno", viewModel)
        {
        }
    }
}
