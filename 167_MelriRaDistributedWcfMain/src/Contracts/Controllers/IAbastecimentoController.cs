/*
 * Declares a JSON-over-HTTP WCF contract with three routes. A GET lists AbastecimentoMobileDto
 * records for a nozzle number and an attendant code, and two POSTs act on a single record by id.
 * Every result is wrapped in ApiData.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PostoMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IAbastecimentoController
    {
        /// <summary>
        /// Path segments bind by name to parameters of the same name. They are strings because WCF
        /// UriTemplate path variables must be strings. For example, v1/3/15 binds numeroBico to "3"
        /// and codigoFrentista to "15".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{numeroBico}/{codigoFrentista}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<AbastecimentoMobileDto>>> Obter(string numeroBico, string codigoFrentista);

        /// <summary>
        /// Importar and Retornar take the id only from the path and report the outcome as
        /// ApiData&lt;bool&gt;.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "v1/{idAbastecimento}/importar", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<bool>> Importar(string idAbastecimento);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "v1/{idAbastecimento}/retornar", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<bool>> Retornar(string idAbastecimento);
    }
}
