/*
 * Wraps an IViewModelDtoBase as a tab of the AbaAuxiliarViewModelBase kind, passing the key
 * "DETALHE", the caption "Detalhes do ticket" and the view model to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class GerenciadorTicketDetalheAbaViewModel : AbaAuxiliarViewModelBase

    {
        public GerenciadorTicketDetalheAbaViewModel(IViewModelDtoBase viewModel)
            : base("DETALHE", "Detalhes do ticket", viewModel)
        {
        }
    }
}
