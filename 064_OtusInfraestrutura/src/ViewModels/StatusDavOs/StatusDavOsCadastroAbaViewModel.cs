/*
 * Tab for the status DAV-OS form; it only passes two fixed captions and the main view model to
 * AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.StatusDavOs
{
    public class StatusDavOsCadastroAbaViewModel : AbaPrincipalViewModelBase
    {
        public StatusDavOsCadastroAbaViewModel(IViewModelPrincipal viewModel)
            : base("Status DAV-OS", "Dados principais", viewModel)
        { }
    }
}
