/*
 * Declares two JSON GET routes that return CardapioMobileDto lists, each selected by a versao path
 * segment.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface ICardapioController
    {
        /// <summary>
        /// Unlike most routes in these contracts, this template has no v1 prefix. versao is its
        /// only path variable and is passed as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obter/{versao}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<CardapioMobileDto>>> obter(string versao);

        /// <summary>
        /// Has the same shape as obter under a different literal segment, and both return the same
        /// DTO type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obterpedirmenu/{versao}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<CardapioMobileDto>>> obterPedirMenu(string versao);
    }
}
