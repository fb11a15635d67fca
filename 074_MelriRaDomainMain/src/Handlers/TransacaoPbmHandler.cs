/*
 * Cancels the PBM transactions tied to a fiscal document when that document's cancellation event
 * arrives. Handle builds a query scoped to the document's company through SemParcelaGerada,
 * narrows it by the document's access key or, for a CupomFiscal, by its number, ECF sequence
 * number and manufacturing number, then loads the matches through the read repository. It cancels
 * each match and saves them through the write repository. Errors are logged, not rethrown.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class TransacaoPbmHandler  : IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IRepositoryRead<TransacaoPbm> _transacaoPbmRepositoryRead;
        private readonly IRepositoryWrite<TransacaoPbm> _transacaoPbmRepositoryWrite;

        public TransacaoPbmHandler(IRepositoryRead<TransacaoPbm> transacaoPbmRepositoryRead, IRepositoryWrite<TransacaoPbm> transacaoPbmRepositoryWrite)
        {
            _transacaoPbmRepositoryRead = transacaoPbmRepositoryRead;
            _transacaoPbmRepositoryWrite = transacaoPbmRepositoryWrite;
        }

        /// <summary>
        /// Because the method is async void, the caller cannot await it or observe when it
        /// finishes. Failures inside, including those from FindAsync, land in the catch below.
        /// </summary>
        public async void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            try
            {
                var movimentacao = domainEvent.Entity;

                // The company-scoped specification is built first, so each document-type branch
                // wraps it instead of replacing the company filter.
                var specTransacaoPbm = TransacaoPbmSpecification.SemParcelaGerada(EntityBaseEmpresaSpecification<TransacaoPbm>.PorEmpresa(movimentacao.EmpresaReferencia));

                if (movimentacao.Is<NotaFiscalConsumidorEletronica>())
                {

                    var nfce = movimentacao.To<NotaFiscalConsumidorEletronica>();

                    specTransacaoPbm = TransacaoPbmSpecification.PorNFCe(specTransacaoPbm, nfce.ChaveAcesso.ExtrairChaveDfe());

                }
                else if (movimentacao.Is<CupomFiscalEletronico>())
                {

                    var cfe = movimentacao.To<CupomFiscalEletronico>();

                    specTransacaoPbm = TransacaoPbmSpecification.PorCFe(specTransacaoPbm, cfe.ChaveAcesso.ExtrairChaveDfe());

                }
                else if (movimentacao.Is<CupomFiscal>())
                {

                    var cupom = movimentacao.To<CupomFiscal>();

                    specTransacaoPbm = TransacaoPbmSpecification.PorCF(specTransacaoPbm, cupom.Numero, cupom.NumeroSequencialEcf, cupom.NumeroFabricacao);

                }
                else {

                    // Any other movement type has no key this handler can match, so nothing is
                    // read or changed.
                    return;

                }

                var transacoesPbm = await _transacaoPbmRepositoryRead.FindAsync(specTransacaoPbm);

                foreach (var transacaoPbm in transacoesPbm)
                {

                    transacaoPbm.Cancelar();
                }

                // The whole collection goes to Update in one call after every item is cancelled.
                // An empty result still reaches this call.
                _transacaoPbmRepositoryWrite.Update(transacoesPbm);
            }
            catch (Exception exception)
            {

                // The log factory is set just before logging, so the error is written through the
                // TraceSource logger whatever factory was current.
                LoggerFactory.SetCurrent(new MelriRa.Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(@"Erro ao cancelar Transação PBM!", exception);

            }
        }
    }

}
