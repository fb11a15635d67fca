/*
 * Declares JSON GET routes for accounts. They return the account list, the accounts of one company
 * reference, account movements over a date range, and a cash-flow series for one account over a
 * range. Dates and references all travel as string path segments.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IContaController
    {
        /// <summary>
        /// Takes no parameters and returns the list without any company filter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<ContaMobileDto>>> Obter();

        /// <summary>
        /// empresaReferencia is the only filter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterContas/{empresaReferencia}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<ContaMobileDto>>> ObterContas(string empresaReferencia);

        /// <summary>
        /// Segment order is start date, end date, then company. For example,
        /// v1/obterMovimentosConta/a/b/c binds dataInicial a, dataFinal b and empresaReferencia c.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/v1/obterMovimentosConta/{dataInicial}/{dataFinal}/{empresaReferencia}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<ContaMovimentacaoMobileDto>>> ObterMovimentosConta(string dataInicial, string dataFinal, string empresaReferencia);

        /// <summary>
        /// The only synchronous operation in this contract: it returns ApiData directly instead of
        /// a Task. The account reference sits between the range and the company.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/v1/obterFluxoCaixa/{dataInicial}/{dataFinal}/{contaReferencia}/{empresaReferencia}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ApiData<IEnumerable<FluxoCaixaMobileDto>> ObterFluxoCaixa(string dataInicial, string dataFinal, string contaReferencia, string empresaReferencia);
    }
}
