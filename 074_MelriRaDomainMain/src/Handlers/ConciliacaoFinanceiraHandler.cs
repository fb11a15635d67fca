/*
 * Reacts to domain events raised after an installment is settled or reversed, keeping a financial
 * reconciliation record in step with it. The four settlement events all go through one shared
 * method. That method skips null installments, cash installments and certain installment types.
 * For the rest, it starts a separate thread that adds an unreconciled, movement-based record
 * unless a matching movement already exists. The reversal event, also on its own thread, switches
 * the first record tied to the installment to manual. Records are linked to installments by the
 * installment Id as text, and thread work finishes after Handle returns, with exceptions only
 * logged.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.ConciliacoesBancarias;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Linq;
using System.Threading;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ConciliacaoFinanceiraHandler :	IDomainEventHandler<DepoisQuitarParcelaEvent>,
                                                IDomainEventHandler<DepoisQuitarParcelaComExtratoEvent>,
                                                IDomainEventHandler<DepoisQuitarParcelaComBoletoEvent>,
                                                IDomainEventHandler<DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent>,
                                                IDomainEventHandler<DepoisEstornarParcelaEvent>
    {
        /// <summary>
        /// The read and write repositories hold the reconciliation records, while the movement
        /// repository is only queried to detect existing movements for an installment.
        /// </summary>
        private readonly IRepositoryRead<ConciliacaoFinanceira> _conciliacaoFinanceiraRepositoryRead;
        private readonly IRepositoryWrite<ConciliacaoFinanceira> _conciliacaoFinanceiraRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        public ConciliacaoFinanceiraHandler(IRepositoryRead<ConciliacaoFinanceira> conciliacaoFinanceiraRepositoryRead,
                                            IRepositoryWrite<ConciliacaoFinanceira> conciliacaoFinanceiraRepositoryWrite,
                                            IMovimentacaoRepositoryRead movimentacaoRepositoryRead)

        {
            _conciliacaoFinanceiraRepositoryRead = conciliacaoFinanceiraRepositoryRead;
            _conciliacaoFinanceiraRepositoryWrite = conciliacaoFinanceiraRepositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }

        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            CriarEtapaConciliacaoBancaria(domainEvent.Parcela);
        }

        private void CriarEtapaConciliacaoBancaria(Parcela parcela)
        {
            // A null installment or one flagged AVista gets no reconciliation step.
            if (HelperObject.IsNull(parcela) || parcela.AVista)
                return;

            // Installments of these four types are excluded from the step entirely.
            if (HelperObject.IsExactlyObject<ParcelaPagamento>(parcela) ||
                HelperObject.IsExactlyObject<ParcelaPagamentoManual>(parcela) ||
                HelperObject.IsExactlyObject<ParcelaRecebimentoManual>(parcela) ||
                HelperObject.IsExactlyObject<ParcelaRecebimentoBoletoManual>(parcela))
                return;

            // The lookup and insert run on a new thread, so Handle returns before the record
            // exists, and any failure reaches only the log, never the event publisher.
            var thread = new Thread(() =>
            {
                try
                {
                    // An existing movement that is not a fiscal document means no record is
                    // created here.
                    if (PossuiConciliacaoMovimentacao(parcela))
                        return;

                    // The new record starts unreconciled, typed BaseadaNaMovimentacao and keyed by
                    // the installment Id as text; the reversal handler looks it up by that same
                    // string.
                    var conciliacaoFinanceira = ConciliacaoFinanceira.Criar().ComParcelaReferencia(parcela.Id.ToString()).ComConciliado(false).ComTipoConciliacaoFinanceira(TipoConciliacaoFinanceira.BaseadaNaMovimentacao).Build();
                    _conciliacaoFinanceiraRepositoryWrite.Add(conciliacaoFinanceira);
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError("Erro ao criar conciliação bancária", e);
                }
            });
            thread.Start();
        }

        private bool PossuiConciliacaoMovimentacao(Parcela parcela)
        {
            // Movements are searched by the installment's Referencia rather than its Id, and only
            // the first match is considered.
            var movimentacao = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorMovimentacaoPagamentoRecebimentoEReferencia(new System.Collections.Generic.List<long> { parcela.Referencia })).FirstOrDefault();

            // True only when a movement is found and it does not implement
            // IDocumentoFiscalEletronico, so a fiscal-document movement counts as absent. For
            // example, when no movement is found this returns false and a record is created.
            return HelperObject.IsNotNull(movimentacao) && (!HelperObject.Is<IDocumentoFiscalEletronico>(movimentacao));
        }

        public void Handle(DepoisQuitarParcelaComExtratoEvent domainEvent)
        {
            CriarEtapaConciliacaoBancaria(domainEvent.Parcela);
        }

        public void Handle(DepoisQuitarParcelaComBoletoEvent domainEvent)
        {
            CriarEtapaConciliacaoBancaria(domainEvent.Parcela);
        }

        public void Handle(DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent domainEvent)
        {
            CriarEtapaConciliacaoBancaria(domainEvent.Parcela);
        }

        public void Handle(DepoisEstornarParcelaEvent domainEvent)
        {
            // A null event or installment ends handling before any thread is started.
            if (HelperObject.IsNull(domainEvent) || HelperObject.IsNull(domainEvent.Parcela))
                return;

            var thread = new Thread(() =>
            {
                try
                {
                    // Matches on the same Id string used when the record was created.
                    var conciliacoesBancarias = _conciliacaoFinanceiraRepositoryRead.GetByFields(x => x.ParcelaReferencia.Equals(domainEvent.Parcela.Id.ToString()));
                    var conciliacao = conciliacoesBancarias.FirstOrDefault();

                    if (HelperObject.IsNotNull(conciliacao))
                    {
                        // Only the first matching record is retyped to Manual and saved; if none
                        // matches, nothing is written.
                        conciliacao.AtualizarTipo(TipoConciliacaoFinanceira.Manual);
                        _conciliacaoFinanceiraRepositoryWrite.Update(conciliacao);
                    }
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError("Erro ao estornar conciliação bancária", e);
                }
            });
            thread.Start();
        }
    }
}
