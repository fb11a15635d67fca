/*
 * Records the use or cancellation of tickets referenced by a fiscal document when that document is
 * made effective or cancelled. Both events carry the document as Entity, whose Tickets references
 * are each looked up through the read repository. Each ticket found gets a new lancamento stamped
 * with the document history's NomeUsuario. On cancellation, tickets found by PorOrigemReferencia
 * on the document's Id also get a Cancelado historico and are inactivated. Every changed ticket is
 * saved with its own Update call.
 */
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.Tickets;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class TicketHandler :
                IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
                IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IRepositoryBaseWrite<Ticket> _ticketRepositoryWrite;
        private readonly IRepositoryRead<Ticket> _ticketRepositoryRead;

        public TicketHandler(IRepositoryBaseWrite<Ticket> ticketRepositoryWrite, IRepositoryRead<Ticket> ticketRepositoryRead)
        {
            _ticketRepositoryWrite = ticketRepositoryWrite;
            _ticketRepositoryRead = ticketRepositoryRead;

            // Replaces the current factory held by the static LoggerFactory every time a handler
            // is constructed.
            LoggerFactory.SetCurrent(new TraceSourceLogFactory());
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // A null event, Entity or Tickets makes the whole chain null, so the method returns
            // before any lookup.
            var referencias = domainEvent?.Entity?.To<IMovimentacaoTicket>()?.Tickets;

            if (referencias == null || !referencias.Any())
                return;

            foreach (var referencia in referencias)
            {
                var ticket = _ticketRepositoryRead.FindOne(TicketSpecification.PorReferencia(referencia));

                // References with no matching ticket are skipped without error, so the remaining
                // references are still processed.
                if (ticket == null)
                    continue;

                // Entity is dereferenced directly here because a non-null referencias already
                // implies a non-null Entity. For Numero 123, the observation reads "Faturado com
                // ", the Tipo description, then " número 123".
                ticket.To<TicketManual>().AdicionarLancamento(LancamentoTicketFactory.Init()
                    .SetarSituacaoLancamentoTicket(new Uso())
                    .SetarNomeUsuario(domainEvent.Entity.To<Movimentacao>().Historico.NomeUsuario)
                    .SetarObservacao($"Faturado com {domainEvent.Entity.Tipo.RetornarDescricaoPeloValor<DescricaoAttribute>()} número {domainEvent.Entity.Numero}")
                    .Criar());

                _ticketRepositoryWrite.Update(ticket);
            }
        }

        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            var referencias = domainEvent?.Entity?.To<IMovimentacaoTicket>()?.Tickets;

            // There is no early return here, so the origin-based search below runs even when the
            // document references no tickets.
            if (referencias != null && referencias.Any())
            {
                foreach (var referencia in referencias)
                {
                    var ticket = _ticketRepositoryRead.FindOne(TicketSpecification.PorReferencia(referencia));

                    if (ticket == null)
                        continue;

                    ticket.To<TicketManual>().AdicionarLancamento(LancamentoTicketFactory.Init()
                        .SetarSituacaoLancamentoTicket(new CancelamentoDeUso())
                        .SetarNomeUsuario(domainEvent.Entity.To<Movimentacao>().Historico.NomeUsuario)
                        .SetarObservacao($"{domainEvent.Entity.Tipo.RetornarDescricaoPeloValor<DescricaoAttribute>()} número {domainEvent.Entity.Numero} cancelada")
                        .Criar());

                    _ticketRepositoryWrite.Update(ticket);
                }
            }

            // This search is keyed by the cancelled document's Id as a string, not by its Tickets
            // references.
            var tickets = _ticketRepositoryRead.Find(TicketSpecification.PorOrigemReferencia(domainEvent?.Entity?.Id.ToString()));

            if (tickets == null || !tickets.Any())
                return;

            foreach (var ticket in tickets)
            {
                // Unlike lancamentos, which need the TicketManual conversion, the historico is
                // added on Ticket directly.
                ticket.AdicionarHistorico(HistoricoTicketFactory.Init()
                    .SetarSituacaoTicket(new Cancelado())
                    .SetarNomeUsuario(domainEvent?.Entity?.Historico.NomeUsuario)
                    .SetarObservacao("Ticket alterado para 'Cancelado' através do cancelamento do documento fiscal")
                    .Criar());

                // Inactivation follows the Cancelado historico, and Update then saves both changes
                // together.
                ticket.Inativar();

                _ticketRepositoryWrite.Update(ticket);
            }
        }
    }
}
