/*
 * Declares a WCF contract, tagged WebHttp, whose operations WebInvoke maps to HTTP verbs and URI
 * templates exchanging JSON. Two GET endpoints list the production environments and the orders for
 * one of them. Four POST endpoints each accept a single itens string and answer with
 * ApiData<bool>. Every reply, whether a list or a flag, is enclosed in ApiData.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [WebHttp]
    public interface IRestauranteApiService
    {
        /// <summary>
        /// GET operations here keep the default Bare body style, so the serialized ApiData object
        /// is the JSON response itself. A GET carries no request body, so the Json RequestFormat
        /// never has anything to apply to.
        /// </summary>
        [OperationContract]
        [WebInvoke
        (
            Method = "GET",
            UriTemplate = "/ambientesproducao",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json
        )]
        Task<ApiData<IEnumerable<ImpressoraDto>>> ObterAmbientesProducao();

        /// <summary>
        /// The {ambienteProducaoReferencia} path segment is bound by name to the string parameter,
        /// so GET /pedidos/abc calls ObterPedidos with "abc". Renaming either the template variable
        /// or the parameter breaks that binding.
        /// </summary>
        [OperationContract]
        [WebInvoke
        (
            Method = "GET",
            UriTemplate = "/pedidos/{ambienteProducaoReferencia}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json
        )]
        Task<ApiData<IEnumerable<PedidoPainelRestauranteMobileDto>>> ObterPedidos(string ambienteProducaoReferencia);

        /// <summary>
        /// With BodyStyle Wrapped, the JSON body must be an object with a member named after the
        /// parameter, as in {"itens": "..."}. The reply is wrapped likewise in a member named
        /// IniciarPedidoResult. The same shape holds for the three POST operations below, each
        /// under its own operation name.
        /// </summary>
        [OperationContract]
        [WebInvoke
        (
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped,
            UriTemplate = "/iniciarpedido"
        )]
        Task<ApiData<bool>> IniciarPedido(string itens);

        [OperationContract]
        [WebInvoke
        (
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped,
            UriTemplate = "/terminarpedido"
        )]
        Task<ApiData<bool>> TerminarPedido(string itens);

        [OperationContract]
        [WebInvoke
        (
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped,
            UriTemplate = "/entregarpedido"
        )]
        Task<ApiData<bool>> EntregarPedido(string itens);

        [OperationContract]
        [WebInvoke
        (
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped,
            UriTemplate = "/estornarentrega"
        )]
        Task<ApiData<bool>> EstornarEntrega(string itens);
    }
}
