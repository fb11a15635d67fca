/*
 * Tab for the encargo social form, labelled "Encargo social" / "Dados principais", showing the
 * view model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class EncargoSocialAbaViewModel : AbaPrincipalViewModelBase
    {
        public EncargoSocialAbaViewModel(IViewModelPrincipal viewModel)
            : base("Encargo social", "Dados principais", viewModel)
        {
        }
    }
}
