/*
 * Base for NF-e strategies: after the shared document setup, it marks the document and emitter
 * factories as NF-e. It also fills recipient, delivery location, XML authorisation and referenced
 * documents.
 */
using System;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public abstract class NotaFiscalEletronicaBaseStrategy<TDocument> :
        DocumentoFiscalEletronicoBaseStrategy<TDocument>
        where TDocument : class, IDocumentoFiscalEletronico
    {
        protected NotaFiscalEletronicaBaseStrategy(
            Object @class,
            IConfiguracaoFacade configuracaoFacade)
            : base(@class, configuracaoFacade)
        {
        }

        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            // Base setup runs first, so the factories configured below already hold the common
            // document data.
            base.Instanciar();
            DocumentoFacadeFactory.SetarTipoNfe(true);
            EmitFacadeFactory.SetarTipoNfe(true).SetarIest(Class.IeSubstitutoTributario);
            SetarDestinatario();
            SetarLocalEntrega();
            SetarAutXml();
            // The referenced-document facade is built here from the same document object.
            IdeFacadeFactory.SetarNFRefBaseFacade(
                new MovimentacaoReferenciadaProcessor((Aggregates.MovimentacoesAgg.IDocumentoFiscalEletronico)Class)
                    .Obter());

            return this;
        }

        protected virtual DateTime ObterDataHoraSaidaEntrada()
        {
            // When `OrientacaoDanfe.Codigo` equals 6, no date is used and `DateTime.MinValue` is
            // returned. Otherwise the document's `DataHoraEntradaSaida` is used, falling back to
            // `MinValue` when `To<NotaFiscal>` yields null.
            return Class.OrientacaoDanfe.Codigo != 6 ?
                Class.To<NotaFiscal>()?.DataHoraEntradaSaida ?? DateTime.MinValue :
                DateTime.MinValue;
        }
    }
}
