/*
 * Declares the contract for objeto records: a paged listing, saving an ObjetoDto sent as the JSON
 * body, and two placa lookups. Except for the saved DTO, every input comes from the URI path.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IObjetoController
    {
        /// <summary>
        /// Every segment binds as a string, e.g. v1/2/50/abc gives pagina "2", registros "50" and
        /// lastTs "abc", which the implementation must parse.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/{pagina}/{registros}/{lastTs}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<ObjetoMobileDto>>> ObterObjetos(string pagina,
            string registros,
            string lastTs);

        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1")]
        Task<ApiData<ObjetoMobileDto>> Salvar(ObjetoDto dto);

        /// <summary>
        /// A single variable segment keeps this route apart from the three-segment routes, and like
        /// the next operation it returns synchronously, not as a Task.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/{placa}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        ApiData<PlacaDto> ObterDadosPlaca(string placa);

        /// <summary>
        /// This route has as many segments as the paged listing, but for GET its literal
        /// verificarPlacaCadastrada segment is preferred over the {pagina} variable.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/verificarPlacaCadastrada/{placa}/{objetoReferencia}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        ApiData<bool> VerificarPlacaCadastrada(string placa, string objetoReferencia);
    }
}
