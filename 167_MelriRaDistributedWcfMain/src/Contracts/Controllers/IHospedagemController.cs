/*
 * Declares JSON routes for rooms. Three synchronous GETs return HospedagemMobileDto lists, two of
 * them for a date range. Two asynchronous POSTs each take a HospedagemMobileDto body and return a
 * HospedagemMobileDto.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IHospedagemController
    {
        /// <summary>
        /// Synchronous: returns ApiData directly rather than a Task, as the next two routes also
        /// do. It takes no parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterquartoslimpeza", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ApiData<IEnumerable<HospedagemMobileDto>> ObterQuartosLimpeza();

        /// <summary>
        /// Date bounds are path strings in start-then-end order, and the contract fixes no format
        /// for them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/verificarquartosparamanutencao/{dataInicial}/{dataFinal}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ApiData<IEnumerable<HospedagemMobileDto>> VerificarQuartosParaManutencao(string dataInicial, string dataFinal);

        /// <summary>
        /// Takes the same range shape as VerificarQuartosParaManutencao under a different literal
        /// segment.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterquartosocupadosperiodo/{dataInicial}/{dataFinal}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ApiData<IEnumerable<HospedagemMobileDto>> ObterQuartosOcupadosPeriodo(string dataInicial, string dataFinal);

        /// <summary>
        /// No UriTemplate variable names dto, so WCF reads it from the JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "v1/atualizarhistoricosituacao", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<HospedagemMobileDto>> AtualizarHistoricoSituacao(HospedagemMobileDto dto);

        /// <summary>
        /// Receives its DTO from the body in the same way, and differs from the previous POST only
        /// by route.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "v1/adicionarManutencao", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<HospedagemMobileDto>> AdicionarManutencao(HospedagemMobileDto dto);
    }
}
