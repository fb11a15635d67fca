/*
 * Declares the REST contract for electronic invoices from mobile clients. A POST generates an
 * invoice from a JSON parameter string. GETs look one up, email it, return its DANFE as PNG or
 * PDF, import one by number and series, and fetch its files or print data. Each response is
 * wrapped in ApiData, and the DANFE operations return their content as a string inside that
 * wrapper rather than as raw bytes.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [WebHttp]
    [ServiceContract]
    public interface INotaFiscalEletronicaMobileApiService
    {
        /// <summary>
        /// The body is wrapped, with a single parametros member whose value is a string; the
        /// generated result also comes back as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "/gerar",
                   BodyStyle = WebMessageBodyStyle.Wrapped)]
        Task<ApiData<string>> GerarNfe(string parametros);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/consultar/{id}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ApiData<DadosMovimentacaoMobileDto> ObterNfe(string id);

        /// <summary>
        /// The recipient email is a path segment, so it must be URL-encoded where needed; the
        /// result reports success as a bool.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/enviaremail/{documentoFiscalId}/{email}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<bool>> EnviarEmailNfe(string documentoFiscalId, string email);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/danfe/png/{documentoFiscalId}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ApiData<string> ObterDanfePng(string documentoFiscalId);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/danfe/pdf/{documentoFiscalId}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ApiData<string> ObterDanfePdf(string documentoFiscalId);

        /// <summary>
        /// Looks a document up by its number and series, both given as path text, for example
        /// /importar/1234/1.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/importar/{numero}/{serie}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ApiData<DadosMovimentacaoMobileDto> Importar(string numero, string serie);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/obter/{documentoFiscalId}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterDadosNotaFiscalEletronicaMobile(string documentoFiscalId);

        /// <summary>
        /// Both this route and the one above are asynchronous and keyed by documentoFiscalId;
        /// /obter returns the document's files and /impressao its print data.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/impressao/{documentoFiscalId}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>> ObterDadosImpressao(string documentoFiscalId);
    }
}
