/*
 * Tab for an incidência form, labelled "Incidência" / "Dados principais", showing the view model
 * it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class IncidenciaEncargoSocialAbaViewModel : AbaPrincipalViewModelBase
    {
        public IncidenciaEncargoSocialAbaViewModel(IViewModelPrincipal viewModel)
            : base("Incidência", "Dados principais", viewModel)
        {
        }
    }
}
