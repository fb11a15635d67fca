/*
 * Turns fiscal document effectivation and cancellation events into Scanntech sync records, but
 * only when the company's configuration enables Scanntech. Both events follow the same path: the
 * configuration is checked on the calling thread, then a background thread takes over. For a
 * payment movement, that thread adds one record for the document. It then adds a daily closing
 * record if none exists yet for that company, calendar date and Scanntech PDV.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.Scanntech;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Linq;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class DocumentosFiscaisEletronicosScanntechHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>, IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        /// <summary>
        /// Used only to check whether a daily closing record already exists before one is added.
        /// </summary>
        private readonly IRepositoryRead<ObjetoScanntechBase> _repositoryRead;
        /// <summary>
        /// Receives both the per-document record and the daily closing record.
        /// </summary>
        private readonly IRepositoryBaseWrite<ObjetoScanntechBase> _repositoryWrite;

        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public DocumentosFiscaisEletronicosScanntechHandler(IRepositoryRead<ObjetoScanntechBase> repositoryRead, IRepositoryBaseWrite<ObjetoScanntechBase> repositoryWrite, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            EfetivarNotaFiscal(domainEvent.Entity);
        }

        private void EfetivarNotaFiscal(IMovimentacaoEfetivacao entity)
        {
            // The configuration is looked up by the company reference as a string; when
            // ScanntechValido is false nothing is written, for effectivations and cancellations
            // alike.
            if (!_configuracaoRepositoryRead.Get(entity.EmpresaReferencia.ToString()).Geral.ScanntechValido)
                return;

            // The work runs on a new thread, so Handle returns before any record is added, and the
            // caller sees no exception thrown inside it; the entity and repositories are shared
            // with that thread.
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    // Only payment movements carry the NumeroPdvScanntech that both records need;
                    // other movements are ignored.
                    if (entity.IsNot<IMovimentacaoPagamento>())
                        return;

                    var document = entity as Movimentacao;
                    if (document == null)
                        return;

                    GerarSincronizacaoFiscalScanntech(document);
                }
                catch (Exception)
                {
                }
            });
            thread.Start();
        }

        private void GerarSincronizacaoFiscalScanntech(Movimentacao a)
        {
            // Each event adds one record, so a document effected and later cancelled yields two;
            // IsCancelada reflects whether Situacao is Cancelado at the time of the event.
            _repositoryWrite.Add(DocumentosFiscaisEletronicosSincronizacaoScanntechFactory.Init()
                    .SetarMovimentacaoReferencia(a.Id)
                    .SetarEmpresaReferencia(a.EmpresaReferencia)
                    .SetarNumero(a.Numero)
                    .SetarData(a.DataHoraEmissao)
                    .SetarNumeroPdv(a.To<IMovimentacaoPagamento>().NumeroPdvScanntech)
                    .SetarIsMovimentacao(true)
                    .SetarIsCancelada(a.Situacao.Is<MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado>())
                    .SetarTotal(a.Total)
                    .Criar());

            // Runs after the document record has been added, on the same background thread.
            GerarSincronizacaoFechamentoDiarioScanntech(a);
        }

        private void GerarSincronizacaoFechamentoDiarioScanntech(Movimentacao a)
        {
            // The filters nest company, then the calendar date (Date drops the time), then PDV
            // number, then the closing type. For example, sales at 09:00 and 18:00 on the same day
            // and PDV produce only one closing record.
            if (_repositoryRead.Find(ObjetoScanntechSpecifications.PorTipo<FechamentoDiarioSincronizacaoScanntech>(ObjetoScanntechSpecifications.PorNumeroPdv(ObjetoScanntechSpecifications.PorDataIgual(ObjetoScanntechSpecifications.PorEmpresa(a.EmpresaReferencia), a.DataHoraEmissao.Date), a.To<IMovimentacaoPagamento>().NumeroPdvScanntech))).ToListEmptyWhenNull().Any())
                return;

            // Unlike the document record, this one carries only the company, the emission date and
            // the PDV, with no movement reference, number or total.
            _repositoryWrite.Add(DocumentosFiscaisEletronicosSincronizacaoScanntechFactory.Init()
                    .SetarEmpresaReferencia(a.EmpresaReferencia)
                    .SetarData(a.DataHoraEmissao)
                    .SetarNumeroPdv(a.To<IMovimentacaoPagamento>().NumeroPdvScanntech)
                    .Criar());
        }

        /// <summary>
        /// Cancellations reuse the effectivation path unchanged.
        /// </summary>
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            EfetivarNotaFiscal(domainEvent.Entity);
        }
    }
}
