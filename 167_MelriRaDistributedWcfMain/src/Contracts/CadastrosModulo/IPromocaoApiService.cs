/*
 * Exposes promotions over HTTP as JSON through one GET route that returns promotion DTOs wrapped
 * in ApiData, paged by the route values.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IPromocaoApiService
    {
        /// <summary>
        /// UriTemplate path variables bind to string parameters, so GET /obter/2/50/3 arrives as
        /// pagina "2", tamanho "50" and versao "3".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obter/{pagina}/{tamanho}/{versao}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<PromocaoDto>>> obter(string pagina, string tamanho, string versao);
    }
}
