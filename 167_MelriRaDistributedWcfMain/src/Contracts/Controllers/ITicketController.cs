/*
 * Exposes ticket queries and changes as JSON over WCF WebHttp: lookup by reference, two
 * parameterless lists, and POSTs that cancel, use, add in bulk or create. References travel in the
 * path, while Adicionar and Criar bind the body straight to their parameter. Every reply is an
 * ApiData inside a Task.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface ITicketController
    {
        /// <summary>
        /// utilizar is a path segment, so it reaches the implementation as a string, not a bool.
        /// For example, v1/obterticketporreferencia/7/true binds "7" and "true".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterticketporreferencia/{referencia}/{utilizar}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<TicketDto>> ObterTicketPorReferencia(string referencia, string utilizar);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterticketsitensperiodoespecifico", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<TicketDto>>> ObterTicketsItensPeriodoEspecifico();

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterticketsgeradores", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<TicketDto>>> ObterTicketsGeradores();

        /// <summary>
        /// Cancelar and Utilizar are POSTs whose only input is the referencia path segment. They
        /// declare no body parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/cancelar/{referencia}")]
        Task<ApiData<bool>> Cancelar(string referencia);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/utilizar/{referencia}")]
        Task<ApiData<bool>> Utilizar(string referencia);

        /// <summary>
        /// This uses Bare style with an IEnumerable parameter, so the request body must be a JSON
        /// array of TicketDto objects. The reply is a list of strings inside ApiData.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/adicionar/")]
        Task<ApiData<IEnumerable<string>>> Adicionar(IEnumerable<TicketDto> tickets);

        /// <summary>
        /// The body is a single TicketDto and the reply is a single string inside ApiData.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/criar/")]
        Task<ApiData<string>> Criar(TicketDto ticket);
    }
}
