/*
 * Exposes an HTTP GET endpoint that returns JSON, carrying SubGrupoMobileDto lists in ApiData and
 * paged through the same template as IDepartamentoApiService.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using Application.Main.Dto;
    using Application.Main.Dto.Cadastros.Mobile;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using global::MelriRa.Distributed.Wcf.Core.Infra.AutoMapper;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Threading.Tasks;

    [ServiceContract]
    [WebHttpAttribute]
    public interface IGrupoApiService
    {
        /// <summary>
        /// Both segments bind by name to string parameters, so WCF does not reject a non-numeric
        /// value; it reaches the operation as text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obter/{pagina}/{tamanho}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<SubGrupoMobileDto>>> obter(string pagina, string tamanho);
    }
}
