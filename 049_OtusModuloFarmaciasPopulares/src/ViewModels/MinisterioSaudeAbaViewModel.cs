/*
 * Defines the form's main tab, with a fixed title and subtitle, bound to the principal view model
 * it is given.
 */
using MelriRa.Application.Main.Dto.Guias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class MinisterioSaudeAbaViewModel : AbaPrincipalViewModelBase
    {
        public MinisterioSaudeAbaViewModel(IViewModelPrincipal viewModel)
            : base("MINISTÉRIO DA SAÚDE", "Controle de subsídios", viewModel)
        {
        }
    }
}
