/*
 * Offers one paged GET of price tables as JSON. pagina, registros and lastTs are bound as strings
 * from the path, so v1/1/100/0 gives "1", "100" and "0".
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface ITabelasPrecoController
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<TabelaPrecoMobileDto>>> Obter(string pagina, string registros, string lastTs);
    }
}
