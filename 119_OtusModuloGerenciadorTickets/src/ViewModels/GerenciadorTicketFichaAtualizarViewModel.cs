/*
 * Binds the generic FichaBaseAtualizar to TicketDto, GerenciadorTicketViewModel and
 * ITicketModuleService. The base gets the injected IWService and supplies all behaviour.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class GerenciadorTicketFichaAtualizarViewModel : FichaBaseAtualizar<TicketDto, GerenciadorTicketViewModel, ITicketModuleService>
    {
        public GerenciadorTicketFichaAtualizarViewModel(IWService service) : base(service)
        {

        }
    }
}
