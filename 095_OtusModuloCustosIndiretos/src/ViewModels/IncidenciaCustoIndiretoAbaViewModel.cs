/*
 * The main tab for an incidence record passes two fixed texts and the given principal view model
 * to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    public class IncidenciaCustoIndiretoAbaViewModel : AbaPrincipalViewModelBase
    {
        public IncidenciaCustoIndiretoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Incidência", "Dados principais", viewModel)
        {
        }
    }
}
