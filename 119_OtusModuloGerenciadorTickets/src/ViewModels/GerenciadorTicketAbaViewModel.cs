/*
 * Wraps an IViewModelPrincipal as a tab of the AbaPrincipalViewModelBase kind, passing the key
 * "TICKET", the caption "Dados principais" and the view model to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class GerenciadorTicketAbaViewModel : AbaPrincipalViewModelBase
    {
        public GerenciadorTicketAbaViewModel(IViewModelPrincipal viewModel)
            : base("TICKET", "Dados principais", viewModel)
        {
        }
    }
}
