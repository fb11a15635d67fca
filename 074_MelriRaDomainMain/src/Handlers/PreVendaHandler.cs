/*
 * Responds to the two fiscal-receipt cancellation events by finding the pre-sales that the receipt
 * references as billed and adding an "issued fiscal receipt" history entry to those still pending.
 * Both public handlers pass the receipt to one private method, which does its work on a
 * thread-pool task and returns at once. The read repository loads the referenced movements, and
 * the write repository saves them back.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class PreVendaHandler : IDomainEventHandler<CancelouCupomFiscalEvent>, IDomainEventHandler<CancelouCupomFiscalEletronicoEvent>

    {
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;

        public PreVendaHandler(IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
        }

        public void Handle(CancelouCupomFiscalEvent domainEvent)
        {
            // The explicit cast throws on the caller's thread, before any task starts, if the
            // receipt does not implement IMovimentacaoEfetivacao.
            Handle((IMovimentacaoEfetivacao)domainEvent.CupomFiscal);
        }
        public void Handle(CancelouCupomFiscalEletronicoEvent domainEvent)
        {
            Handle(domainEvent.Entity);
        }
        private void Handle(IMovimentacaoEfetivacao movimentacaoEfetivacao)
        {
            // The task is not awaited, so the event dispatcher continues before the lookup and
            // update have run.
            Task.Run(() =>
            {
                try
                {
                    // The null check runs inside the task, so a null receipt from either event
                    // simply ends the task.
                    if (movimentacaoEfetivacao == null)
                        return;

                    // Only references of the billed auxiliary-document kind count; their
                    // MovimentacaoReferencia values are the ids to load.
                    var idsMovs = movimentacaoEfetivacao.MovimentacoesReferenciadas.Where(x => x is IDocumentoAuxiliarReferenciadoFaturado).Select(x => x.MovimentacaoReferencia).ToListEmptyWhenNull();

                    var lst = _movimentacaoRepositoryRead.GetIn(x => x.Id, idsMovs);
                    var LstPreVenda = lst.OfType<PreVenda>();

                    // When no pre-sale is found, Update is never called.
                    if (!LstPreVenda.Any())
                    {
                        return;
                    }

                    Historico historico = null;

                    foreach (var item in LstPreVenda)
                    {
                        // Pre-sales that are not pending get no entry but are still part of lst.
                        if (item.Situacao is IPendente)
                        {
                            // The note names the receipt's type description and number, and the
                            // entry takes the user name from the receipt's own history.
                            historico = FluentFactory<HistoricoFactory>.Init()
                            .SetarSituacaoMovimentacao(new EmitidoCupomFiscal())
                            .SetarNomeUsuario(movimentacaoEfetivacao.Historico.NomeUsuario)
                            .SetarObservacao($"Faturado com {HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(movimentacaoEfetivacao.Tipo)} número {movimentacaoEfetivacao.Numero}")
                            .Criar();

                            Movimentacao movimentacao = HelperObject.To<PreVenda>(item);

                            movimentacao.AdicionarHistorico(historico);
                        }
                    }

                    // All loaded movements are written back, not only the pre-sales that changed.
                    _movimentacaoRepositoryWrite.Update(lst);
                }
                catch (Exception ex)
                {
                    // The error is logged and not rethrown, so a failure never reaches the event's
                    // publisher.
                    LoggerFactory.CreateLog().LogError("CancelouCupomFiscalEletronicoEvent", ex);
                }
            });
        }
    }
}
