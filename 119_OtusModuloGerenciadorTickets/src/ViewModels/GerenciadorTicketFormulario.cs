/*
 * Builds the ticket form from a TicketDto. The constructor registers two tabs: a principal one
 * over GerenciadorTicketViewModel and a detail one over GerenciadorTicketDetalheViewModel. Both
 * view models are created from the form's Dto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class GerenciadorTicketFormulario : FormularioEntity<TicketDto>
    {
        public GerenciadorTicketFormulario(TicketDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(
                new GerenciadorTicketAbaViewModel(new GerenciadorTicketViewModel(Dto)),
                new GerenciadorTicketDetalheAbaViewModel(new GerenciadorTicketDetalheViewModel(Dto)));
        }
    }
}
