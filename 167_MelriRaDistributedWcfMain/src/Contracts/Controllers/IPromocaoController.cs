/*
 * Publishes one paged promotion query as a JSON GET endpoint over WCF.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using System.Collections.Generic;
using MelriRa.Domain.Main.Entities.Produtos;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IPromocaoController
    {
        /// <summary>
        /// pagina, tamanho and versao are path segments and therefore strings. For example,
        /// /obter/1/20/0 binds "1", "20" and "0".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obter/{pagina}/{tamanho}/{versao}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<PromocaoDto>>> obter(string pagina, string tamanho, string versao);
    }
}
