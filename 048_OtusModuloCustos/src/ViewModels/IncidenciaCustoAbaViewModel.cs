/*
 * Defines the main tab of the incidence form, labelled "Incidência" / "Dados principais", wrapping
 * a principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Custos.ViewModels
{
    public class IncidenciaCustoAbaViewModel : AbaPrincipalViewModelBase
    {
        public IncidenciaCustoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Incidência", "Dados principais", viewModel)
        {
        }
    }
}
