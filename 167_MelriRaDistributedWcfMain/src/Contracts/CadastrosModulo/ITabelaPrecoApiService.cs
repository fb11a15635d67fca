/*
 * Exposes price tables to HTTP clients as a JSON GET endpoint that pages results and takes a last
 * timestamp. The results are wrapped in ApiData.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [WebHttp]
    public interface ITabelaPrecoApiService
    {
        /// <summary>
        /// UriTemplate variables bind by name to string parameters, so pagina, tamanho and lastTs
        /// arrive as text for the implementation to parse. Renaming a parameter means renaming its
        /// template segment too.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        UriTemplate = "/obter/{pagina}/{tamanho}/{lastTs}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<TabelaPrecoMobileDto>>> obter(string pagina, string tamanho, string lastTs);
    }
}
