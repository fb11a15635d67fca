/*
 * Gives the average-ticket tab its fixed title and a description of average sales ticket, and
 * passes on the wrapped view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class TicketMedioAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TicketMedioAbaViewModel(IViewModelDtoBase viewModel) : base("Ticket médio", "Ticket médio de vendas", viewModel) { }
    }
}
