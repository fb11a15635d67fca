/*
 * Exposes panel-based senha operations as JSON over WCF WebHttp. Reads are keyed by panel number,
 * and POSTs conclude an entry, add one, or remove all. Path values arrive as strings, POST bodies
 * bind directly to the single DTO parameter, and every operation returns a Task of ApiData.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface ISenhaController
    {
        /// <summary>
        /// The template variable numeropainel binds to numeroPainel because UriTemplate variable
        /// names match parameters regardless of case.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obtersenha/{numeropainel}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<SenhaMobileDto>> ObterSenha(string numeroPainel);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/concluir/")]
        Task<ApiData<bool>> Concluir(SenhaMobileDto dto);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/adicionar/")]
        Task<ApiData<string>> Adicionar(AdicionarSenhaDto adicionarSenhaDto);

        /// <summary>
        /// This is a POST with no parameters, so it needs no body, and nothing in the contract
        /// narrows which entries it affects.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/excluirtodas/")]
        Task<ApiData<bool>> ExcluirTodas();

        /// <summary>
        /// Both values arrive as strings. For example, v1/obterultimassenhas/2/10 binds "2" and
        /// "10".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterultimassenhas/{numeropainel}/{numeroregistros}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<SenhaMobileDto>>> ObterUltimasSenhas(string numeroPainel, string numeroRegistros);
    }
}
