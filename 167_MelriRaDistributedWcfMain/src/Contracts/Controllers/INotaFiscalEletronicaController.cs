/*
 * Declares the JSON-over-HTTP contract for nota fiscal eletrônica. It has one asynchronous POST
 * that builds an invoice from ParametrosCriarNotaFiscalEletronicaDto and returns a string. Two
 * synchronous GET lookups return the document, either by número and série or by id.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface INotaFiscalEletronicaController
    {
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida")]
        Task<ApiData<string>> GerarNfe(ParametrosCriarNotaFiscalEletronicaDto parametros);

        /// <summary>
        /// This route has two variables after saida, so it never competes with the one-variable
        /// v1/saida/{id} lookup below.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/{numero}/{serie}")]
        ApiData<DadosMovimentacaoMobileDto> ObterNfe(string numero, string serie);

        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/{id}")]
        ApiData<DadosMovimentacaoMobileDto> ObterNfePorId(string id);
    }
}
