/*
 * Exposes one JSON GET endpoint through WCF's web HTTP model that returns a collection of PrecoDto
 * wrapped in ApiData.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [WebHttp]
    [ServiceContract]
    public interface IPrecoApiService
    {
        /// <summary>
        /// The UriTemplate "/" maps this operation to the service's base address itself.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/")]
        Task<ApiData<IEnumerable<PrecoDto>>> obterPrecos();
    }
}
