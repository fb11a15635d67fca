/*
 * Declares JSON POST endpoints that each take one DTO as the request body: a group, a person or a
 * company product-service. Each returns a string from an asynchronous call.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.ConversoresModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IConversorModuleService
    {
        /// <summary>
        /// Each template starts with a slash and has no variables, so the body DTO is the only
        /// input the operation receives.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/AdicionarPessoa", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<string> AdicionarGrupo(GrupoDto obj);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/AdicionarGrupo", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<string> AdicionarPessoa(PessoaDto obj);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/AdicionarProdutoServicoEmpresa", ResponseFormat = WebMessageFormat.Json)]
        Task<string> AdicionarProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresaDto);
    }
}
