/*
 * Exposes fuel-station data to mobile clients as a JSON HTTP API: GET routes list abastecimentos
 * by bico or by bico and attendant code and list the bicos, while POST routes issue a fiscal
 * document and send e-mail. Every response is wrapped in ApiData<T>. Unlike the other contracts
 * here, it carries no ProtectedAttribute and no FaultContract.
 */
#region Usings

using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PostoMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

#endregion Usings

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IPostoCombustivelApiService
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/{bico}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<AbastecimentoMobileDto>>> ObterAbastecimentos(string bico);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/{bico}/{codigofrentista}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<AbastecimentoMobileDto>>> ObterAbastecimentosPorFrentista(string bico, string codigofrentista);

        /// <summary>
        /// GET /bicos also fits the /{bico} template; WCF's UriTemplate matching prefers the
        /// literal segment, so this route wins and a bico whose value is "bicos" cannot be queried
        /// through /{bico}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/bicos", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<BicoMobileDto>>> ObterBicos();

        /// <summary>
        /// With the wrapped style the JSON body is an object holding both values, for example
        /// {"pedidoPostoMobile": "...", "numeroCaixa": "1"}, and each arrives as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped, // O argumento deve se chamar exatamente igual o parametro
            UriTemplate = "/emitirdocumentofiscal")]
        Task<ApiData<Impressao>> EmitirDocumentoFiscal(string pedidoPostoMobile, string numeroCaixa);

        /// <summary>
        /// The body is again a wrapper object, here with the single member envioEmail.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped, // O argumento deve se chamar exatamente igual o parametro
            UriTemplate = "/enviaremail")]
        Task<ApiData<bool>> EnviarEmail(string envioEmail);
    }
}
