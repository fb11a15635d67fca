/*
 * Declares the REST contract for mobile sale records: issuing a fiscal document for a sale,
 * emailing it, and reading a fiscal document back by id, with each response wrapped in ApiData.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IRegistroVendaMobileApiService
    {
        /// <summary>
        /// With two body parameters the body must be wrapped: the client posts an object with
        /// registroVenda and numeroCaixa members, both strings, and gets back print data.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "/emitirdocumentofiscal",
                   BodyStyle = WebMessageBodyStyle.Wrapped)]
        Task<ApiData<Impressao>> emitirDocumentoFiscal(string registroVenda, string numeroCaixa);

        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "/enviaremail",
                   BodyStyle = WebMessageBodyStyle.Wrapped)]
        Task<ApiData<bool>> enviarEmail(string envioEmail);

        /// <summary>
        /// The GET route /{id} never competes with the POST routes, since they differ in HTTP
        /// method as well as path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/{id}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ApiData<DadosMovimentacaoMobileDto> ObterDocumentoFiscal(string id);
    }
}
