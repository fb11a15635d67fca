/*
 * Type-specific editor for TicketGerador tickets. It keeps the shared TicketDto and uses the DTO's
 * TipoToText as its description. It has no fields of its own, so AtualizarDto only stamps the
 * ticket type and ProjectedAsViewModel has nothing to load.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class TicketBaseGeradorViewModel: TipoTicketViewModel
    {
        public TicketBaseGeradorViewModel(TicketDto ticketDto) : base(ticketDto.TipoToText)
        {
            Dto = ticketDto;
            ProjectedAsViewModel();
        }

        public TicketDto Dto { get; set; }

        public override void AtualizarDto(TicketDto ticketDto)
        {
            ticketDto.Tipo = TipoTicket.TicketGerador;
        }

        public void ProjectedAsViewModel()
        {
            
        }
    }
}
