/*
 * Declares the REST contract for the sales-force mobile app. It extends IMobileModuleService, so
 * one endpoint serves the inherited paged catalog and user routes plus the routes added here:
 * payment methods, saving orders and customers, account movements, accounts, cash flow, and
 * versioned product and customer listings. Every added route answers in JSON. Dates, flags, page
 * numbers and references all travel as strings, taken from URL path segments or from a wrapped
 * body.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [WebHttp]
    [ServiceContract]
    public interface IForcaVendasModuleService : IMobileModuleService
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterFormasPagamento/{pagina}/{tamanho}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterFormasPagamento(string pagina, string tamanho);

        /// <summary>
        /// The body is wrapped: the client posts an object with a pedidoVenda member that holds the
        /// order serialized as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "/SalvarPedidoVenda", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Task<ResultadoDto> SalvarPedidoVenda(string pedidoVenda);

        /// <summary>
        /// Dates are passed as raw path segments, so their text must avoid characters such as
        /// slashes, which would split the segment and break the template match.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterMovimentosConta/{dataInicial}/{dataFinal}/{empresaReferencia}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterMovimentosConta(string dataInicial, string dataFinal, string empresaReferencia);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterContas/{empresaReferencia}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ResultadoDto ObterContas(string empresaReferencia);

        /// <summary>
        /// ObterContas and ObterFluxoCaixa return ResultadoDto synchronously; the cash-flow route
        /// narrows by period, account and company, in that path order.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterFluxoCaixa/{dataInicial}/{dataFinal}/{contaReferencia}/{empresaReferencia}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ResultadoDto ObterFluxoCaixa(string dataInicial, string dataFinal, string contaReferencia, string empresaReferencia);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "/SalvarCliente", BodyStyle = WebMessageBodyStyle.Wrapped)]
        ResultadoDto SalvarCliente(string cliente);
        
        /// <summary>
        /// Flags, page and size are all strings here. The versioned route below differs only by an
        /// extra versao segment, six segments instead of five, and that is how the two templates
        /// are told apart.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterProdutosEmpresa/{comTabelasPreco}/{comImagens}/{pagina}/{tamanho}/{empresaReferencia}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterProdutosEmpresa(string comTabelasPreco, string comImagens, string pagina, string tamanho,
                                                string empresaReferencia);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterProdutosEmpresa/{comTabelasPreco}/{comImagens}/{versao}/{pagina}/{tamanho}/{empresaReferencia}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterProdutosEmpresaVersao(string comTabelasPreco, string comImagens, string versao, string pagina, string tamanho,
                                                      string empresaReferencia);

        /// <summary>
        /// This shares the ObterClientes prefix with the inherited paged route, which has two
        /// segments; this one has three, so /ObterClientes/5/1/50 reaches this method with versao
        /// "5".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterClientes/{versao}/{pagina}/{tamanho}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterClientesVersao(string versao, string pagina, string tamanho);
    }
}
