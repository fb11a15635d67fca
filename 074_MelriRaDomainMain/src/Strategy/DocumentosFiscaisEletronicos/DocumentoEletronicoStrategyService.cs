/*
 * Builds one instantiated strategy per kind of fiscal document for a given movement, collecting
 * them in the Estrategias list. The constructor stores the document facade and, before any
 * strategy exists, passes the NFe configuration read through that facade to
 * VersaoNotasTecnicas.GerarInformacaoNT2018005. Subclasses or callers then invoke
 * AdicionarEstrategias with a movement, and every strategy it creates shares that facade's
 * configuration.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;


namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public abstract class DocumentoEletronicoStrategyService
    {
        /// <summary>
        /// Facade de serviço utilizado para executar ações referentes a eventos da nota fiscal eletrônica
        /// </summary>
        protected readonly IDocumentoFiscalServiceFacade DocumentoFiscalServiceFacade;

        /// <summary>
        /// Lista de estratégias de instanciação utilizadas
        /// </summary>
        protected readonly List<IStrategy<IDocumentoFiscalBaseFacade>> Estrategias = new List<IStrategy<IDocumentoFiscalBaseFacade>>();

        protected DocumentoEletronicoStrategyService(
            IDocumentoFiscalServiceFacade documentoFiscalServiceFacade)
        {
            DocumentoFiscalServiceFacade = documentoFiscalServiceFacade;

            // Runs once per instance, right after the facade is stored, because it needs the
            // configuration that the facade supplies.
            VersaoNotasTecnicas.GerarInformacaoNT2018005(
                documentoFiscalServiceFacade.ConfiguracaoFacade
                .Obter<ConfiguracaoNfe>());
        }

        /// <summary>
        /// Appends nine entries in a fixed order: the four entry variants first, then exit with
        /// consignment, producer-rural entry, the plain, export and Suframa exits, and the consumer
        /// document last. Each entry is what the strategy's Instanciar returns, not the strategy
        /// object itself. Overrides can change the set or the order.
        /// </summary>
        protected virtual void AdicionarEstrategias(IDocumentoFiscalEletronico movimentacao)
        {
            // Entry strategies get only the movement and the configuration, with no query URLs.
            Estrategias.Add(new NotaFiscalEletronicaEntradaStrategy(movimentacao, DocumentoFiscalServiceFacade.ConfiguracaoFacade).Instanciar());
            Estrategias.Add(new NotaFiscalEletronicaEntradaImportacaoStrategy(movimentacao, DocumentoFiscalServiceFacade.ConfiguracaoFacade).Instanciar());
            Estrategias.Add(new NotaFiscalEletronicaEntradaConsignacaoStrategy(movimentacao, DocumentoFiscalServiceFacade.ConfiguracaoFacade).Instanciar());
            // Each of the five strategies that take URLs calls ObterUrlConsultaQRCode and
            // ObterUrlConsultaChaveAcesso again, so one pass makes five calls to each.
            Estrategias.Add(new NotaFiscalEletronicaSaidaConsignacaoStrategy(movimentacao,
                                                                             DocumentoFiscalServiceFacade.ConfiguracaoFacade,
                                                                             DocumentoFiscalServiceFacade.ObterUrlConsultaQRCode(),
                                                                             DocumentoFiscalServiceFacade.ObterUrlConsultaChaveAcesso()).Instanciar());
            Estrategias.Add(new NotaFiscalEletronicaEntradaProdutorRuralStrategy(movimentacao, DocumentoFiscalServiceFacade.ConfiguracaoFacade).Instanciar());
            Estrategias.Add(new NotaFiscalEletronicaSaidaStrategy(movimentacao,
                                                                  DocumentoFiscalServiceFacade.ConfiguracaoFacade,
                                                                  DocumentoFiscalServiceFacade.ObterUrlConsultaQRCode(),
                                                                  DocumentoFiscalServiceFacade.ObterUrlConsultaChaveAcesso()).Instanciar());
            Estrategias.Add(new NotaFiscalEletronicaSaidaExportacaoStrategy(movimentacao,
                                                                            DocumentoFiscalServiceFacade.ConfiguracaoFacade,
                                                                            DocumentoFiscalServiceFacade.ObterUrlConsultaQRCode(),
                                                                            DocumentoFiscalServiceFacade.ObterUrlConsultaChaveAcesso()).Instanciar());
            Estrategias.Add(new NotaFiscalEletronicaSaidaSuframaStrategy(movimentacao,
                                                                         DocumentoFiscalServiceFacade.ConfiguracaoFacade,
                                                                         DocumentoFiscalServiceFacade.ObterUrlConsultaQRCode(),
                                                                         DocumentoFiscalServiceFacade.ObterUrlConsultaChaveAcesso()).Instanciar());
            // The consumer document is the last entry, so it ends up at the highest index in
            // Estrategias.
            Estrategias.Add(new NotaFiscalConsumidorEletronicaStrategy(movimentacao,
                                                                       DocumentoFiscalServiceFacade.ConfiguracaoFacade,
                                                                       DocumentoFiscalServiceFacade.ObterUrlConsultaQRCode(),
                                                                       DocumentoFiscalServiceFacade.ObterUrlConsultaChaveAcesso()).Instanciar());
        }
    }
}
