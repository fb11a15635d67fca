/*
 * Exposes an HTTP endpoint that returns JSON, carrying CardapioMobileDto lists wrapped in ApiData
 * through WCF's web programming model. Unlike the ProtectedAttribute contracts, it declares no
 * fault contract.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using Application.Core.Cadastros.Cardapios.Interfaces;
    using Distributed.Wcf.Core.Contracts;
    using Application.Core.Cadastros.Cardapios;
    using Application.Main.Dto.Cadastros.Cardapios;
    using Application.Main.Dto.Exceptions;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Threading.Tasks;
    using Application.Main.Dto;
    using Application.Main.Dto.Cadastros.Mobile;
    using global::MelriRa.Distributed.Wcf.Core.Infra.AutoMapper;

    [ServiceContract]
    [WebHttpAttribute]
    public interface ICardapioApiService
    {
        /// <summary>
        /// The path segment after /obter/ binds to versao, which has to be a string because it is a
        /// UriTemplate path variable. RequestFormat has no effect here because a GET request
        /// carries no body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/obter/{versao}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<CardapioMobileDto>>> obter(string versao);
    }
}
