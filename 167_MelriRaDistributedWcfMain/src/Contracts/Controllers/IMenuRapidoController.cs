/*
 * Declares three JSON GET routes for quick menus, each selected by a versao path segment. Two
 * return MenuRapidoMobileDto lists and one returns GrupoMenuRapidoPedirMenuMobileDto groups.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IMenuRapidoController
    {
        /// <summary>
        /// Like the ICardapioController routes, this template has no v1 prefix, and versao is its
        /// only path variable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obter/{versao}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<MenuRapidoMobileDto>>> obter(string versao);

        /// <summary>
        /// Same DTO type as obter; only the literal segment differs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obterpedirmenu/{versao}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<MenuRapidoMobileDto>>> obterPedirMenu(string versao);

        /// <summary>
        /// The only route here that returns group DTOs rather than MenuRapidoMobileDto items.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obtergrupospedirmenu/{versao}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<GrupoMenuRapidoPedirMenuMobileDto>>> obterGruposPedirMenu(string versao);
    }
}
