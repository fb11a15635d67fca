/*
 * Passes the fixed title and subtitle of the shift-opening tab to the base tab class, around the
 * given main view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class TurnoAberturaAbaViewModel : AbaPrincipalViewModelBase
    {
        public TurnoAberturaAbaViewModel(IViewModelPrincipal viewModel) : base("ABERTURA DE TURNO", "Dados para abertura de turnos", viewModel)
        {
        }
    }
}
