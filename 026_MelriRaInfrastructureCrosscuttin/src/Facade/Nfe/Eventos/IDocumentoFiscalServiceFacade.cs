/*
 * Contract for the web-service operations on electronic documents. Each operation takes a request
 * facade and returns an answer facade from the Retorno namespace. EnviarLote answers with an
 * ILoteRetornoFacade that holds a NumeroRecibo. ConsultarSituacaoLote and EnviarLoteSincrono both
 * return the per-document receipt, IReciboRetornoFacade. Several operations have a Gerar…Assinado
 * counterpart that returns signed XML as a string instead of an answer facade.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    /// <summary>
    /// Web-service operations on electronic documents: batch submission, queries, events, voiding and signed XML.
    /// </summary>
    public interface IDocumentoFiscalServiceFacade
    {
        IConfiguracaoFacade ConfiguracaoFacade { get; }
        string ConsultarSituacaoServico();
        ILoteRetornoFacade EnviarLote(IList<IDocumentoFiscalBaseFacade> documentosFiscais, long idLote);
        IReciboRetornoFacade ConsultarSituacaoLote(IConsultaSituacaoLoteFacade consultaSituacaoLoteFacade);
        IReciboRetornoFacade EnviarLoteSincrono(IList<IDocumentoFiscalBaseFacade> documentosFiscais, long idLote);
        IRetornoConsultaSituacaoFacade ConsultarSituacao(string chaveAcesso);
        IRetornoEnvioEventoFacade CancelarDocumento(ICancelaDocumentoFacade cancelaDocumentoFacade);
        IRetornoEnvioEventoFacade CancelarDocumentoPorSubstituicao(ICancelaDocumentoFacade cancelaDocumentoFacade);
        IRetornoEnvioEventoFacade CriarEconf(IEconfFacade econfFacade);
        IRetornoEnvioEventoFacade CriarEconfCancelamento(IEconfFacade econfFacade);
        IInutilizacaoRetornoFacade InutilizarNumeracao(IInutilizacaoFacade inutilizacaoFacade);
        IRetornoEnvioEventoFacade EnviarCartaCorrecao(ICartaCorrecaoFacade cartaCorrecaoFacade);
        /// <summary>
        /// The NF-e and CT-e distribution queries share one request type, built on UltimoNsu. Each
        /// answer also reports an UltimoNsu alongside its list of summaries.
        /// </summary>
        IConsultaDocumentoRetornoFacade ConsultarDocumentos(IConsultaDocumentoFacade consultaDocumentoFacade);
        IConsultaDocumentoRetornoCteFacade ConsultarDocumentosCte(IConsultaDocumentoFacade consultaDocumentoFacade);
        /// <summary>
        /// All three acknowledgement sends take the same request type and return the same answer
        /// type. Only the method chosen differs between them.
        /// </summary>
        IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatario(IManifestacaoDestinatarioFacade manifestacaoDestinatarioFacade);
        IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioCteDesacordo(IManifestacaoDestinatarioFacade manifestacaoDestinatarioFacade);
        IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioCteCancelamentoDesacordo(IManifestacaoDestinatarioFacade manifestacaoDestinatarioFacade);
        string EfetuarDownloadXml(IDownloadNfeFacade downloadNfeFacade);
        string ObterUrlConsultaQRCode();
        string ObterUrlConsultaChaveAcesso();
        void EmitirEmContingenciaOffline(IDocumentoFiscalBaseFacade documentoFiscal);
        string GerarXmlEnvioLoteAssinado(IDocumentoFiscalBaseFacade documentoFiscal, long idLote);
        string GerarXmlCancelamentoAssinado(ICancelaDocumentoFacade cancelaDocumentoFacade);
        /// <summary>
        /// Takes the same identificador that ProcessarRetornoInutilizacao takes. That method turns
        /// an XML answer into the IInutilizacaoRetornoFacade that InutilizarNumeracao returns.
        /// </summary>
        string GerarXmlInutilizacaoAssinado(IInutilizacaoFacade inutilizacaoFacade, string identificador);
        IInutilizacaoRetornoFacade ProcessarRetornoInutilizacao(string xmlRetorno, string identificador);
    }
}
