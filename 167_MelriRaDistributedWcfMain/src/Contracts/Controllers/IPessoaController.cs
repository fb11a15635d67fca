/*
 * Exposes person lookups, role-based paged person lists, card administrators, client saving and
 * phone search as JSON over HTTP through WCF. Each operation binds its UriTemplate variables to
 * string parameters of the same name. Paging values and references therefore reach the
 * implementing service as raw text, and any parsing happens there. Reads are GETs with no body.
 * The only write, SalvarCliente, is a POST whose JSON body is the DTO itself, because the default
 * Bare body style maps the whole body to one parameter. Results come wrapped in ApiData, and every
 * operation except ObterCliente returns a Task that the dispatcher awaits before replying.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IPessoaController
    {
        /// <summary>
        /// This operation is synchronous, unlike its siblings. Its three-segment template
        /// v1/clientes/{pessoaReferencia} cannot collide with the five-segment paged list at
        /// v1/clientes/{pagina}/{registros}/{lastTs}, because the segment counts differ.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/clientes/{pessoaReferencia}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ApiData<PessoaMobileDto2> ObterCliente(string pessoaReferencia);

        /// <summary>
        /// The reference comes before the literal segment, so v1/123/outras-informacoes binds
        /// pessoaReferencia to "123". The next route follows the same shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{pessoaReferencia}/outras-informacoes", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<PessoaOutrasInformacoesDto>> ObterOutrasInformacoes(string pessoaReferencia);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{pessoaReferencia}/recebimentos/pendentes", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<ParcelaMobileDto>>> ObterRecebimentosPendentes(string pessoaReferencia);

        /// <summary>
        /// WebHttp path variables must be strings, which is why pagina, registros and lastTs are
        /// typed as string. For example, v1/clientes/2/50/0 arrives as "2", "50" and "0".
        /// ObterVendedores, ObterFrentistas, ObterTransportadoras, ObterTecnicos, ObterPrescritores
        /// and ObterEntregadores repeat this three-segment paging shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/clientes/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterClientes(string pagina, string registros, string lastTs);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/vendedores/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterVendedores(string pagina, string registros, string lastTs);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/frentistas/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterFrentistas(string pagina, string registros, string lastTs);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/transportadoras/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterTransportadoras(string pagina, string registros, string lastTs);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/tecnicos/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterTecnicos(string pagina, string registros, string lastTs);

        /// <summary>
        /// This route has no paging or lastTs segments, so callers cannot narrow the result through
        /// the route.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/administradoras-cartao", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<AdministradoraCartaoMobileDto>>> ObterAdministradorasCartao();

        /// <summary>
        /// This is a Bare POST. The request body must be the PessoaMobileDto2 JSON object itself,
        /// not an object with a dto property, and the reply carries a PessoaMobileDto2 inside
        /// ApiData.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/cliente")]
        Task<ApiData<PessoaMobileDto2>> SalvarCliente(PessoaMobileDto2 dto);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/prescritores/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterPrescritores(string pagina, string registros, string lastTs);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/entregadores/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterEntregadores(string pagina, string registros, string lastTs);

        /// <summary>
        /// The phone number fills a single path segment. A value containing a slash would split
        /// into extra segments and fail to match, and characters such as spaces must be
        /// URL-encoded.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/clientesportelefone/{telefone}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterClientesPorTelefone(string telefone);
    }
}
