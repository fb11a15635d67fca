/*
 * Declares the JSON web contract for scheduling data. Four GET routes return AgendamentoMobileDto
 * lists, filtered by a date range, by a person plus a range, or by an animal. One POST saves a
 * single DTO.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IAgendamentoController
    {
        /// <summary>
        /// Dates arrive as raw path strings, because UriTemplate path variables must be strings.
        /// Their format is whatever the implementation parses, since the contract fixes none.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{dataInicial}/{dataFinal}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<AgendamentoMobileDto>>> Obter(string dataInicial, string dataFinal);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/todos/{dataInicial}/{dataFinal}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<AgendamentoMobileDto>>> ObterTodos(string dataInicial, string dataFinal);

        /// <summary>
        /// pessoaReferencia comes before the range. For example, v1/pessoa/ABC/x/y binds
        /// pessoaReferencia to ABC, dataInicial to x and dataFinal to y.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/pessoa/{pessoaReferencia}/{dataInicial}/{dataFinal}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<AgendamentoMobileDto>>> ObterPorPessoa(string pessoaReferencia, string dataInicial, string dataFinal);

        /// <summary>
        /// This is the only route here that reads a body. The DTO is deserialized from the JSON
        /// request, and the saved DTO comes back wrapped in ApiData.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "v1", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<AgendamentoMobileDto>> Salvar(AgendamentoMobileDto dto);

        /// <summary>
        /// The animal reference is the only filter; no date range applies.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/animal/{animalReferencia}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<AgendamentoMobileDto>>> ObterPorAnimal(string animalReferencia);
    }
}
