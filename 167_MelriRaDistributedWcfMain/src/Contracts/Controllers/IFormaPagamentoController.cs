/*
 * Declares one parameterless JSON GET route that returns FormaPagamentoDto entries wrapped in
 * ApiData.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IFormaPagamentoController
    {
        /// <summary>
        /// Returns FormaPagamentoDto rather than a Mobile-specific DTO, unlike most controllers
        /// here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<FormaPagamentoDto>>> Obter();
    }
}
