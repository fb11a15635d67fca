/*
 * Exposes restaurant endpoints over WCF WebHttp. They cover production environments and their
 * orders, order state changes, MesaConta lookups, saves and transfers, ObterItensMapaMesas, the
 * senha counter, deliverer registration, and MesaContaCredito handling. GET routes take their
 * inputs from path segments, with one query-string exception. POSTs with several strings use the
 * Wrapped style, so each parameter is a named property of one JSON object. POSTs with a single DTO
 * use Bare, so the body is the DTO itself. Replies use either ApiData or ResultadoDto, and only
 * ObterContadorSenha and EstornarMesaContaCredito are synchronous.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Movimentacoes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IRestauranteController
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ambientesproducao", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<ImpressoraDto>>> ObterAmbientesProducao();

        /// <summary>
        /// Wrapped applies in both directions. The body must look like
        /// {"ambienteProducaoReferencia":"…","fechamento":"…"}, and the reply JSON is nested under
        /// an EstenderHorarioResult property.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/EstenderHorario")]
        Task<ApiData<bool>> EstenderHorario(string ambienteProducaoReferencia, string fechamento);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/pedidos/{ambienteProducaoReferencia}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<PedidoPainelRestauranteMobileDto>>> ObterPedidos(string ambienteProducaoReferencia);

        /// <summary>
        /// The body is wrapped even though there is only one parameter, so the client sends
        /// {"itens":"…"}. Because itens is a plain string, the caller must serialize any structure
        /// into it and the implementation must parse it. TerminarPedido, EntregarPedido and
        /// EstornarEntrega follow the same shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/iniciarpedido")]
        Task<ApiData<bool>> IniciarPedido(string itens);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/terminarpedido")]
        Task<ApiData<bool>> TerminarPedido(string itens);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/entregarpedido")]
        Task<ApiData<bool>> EntregarPedido(string itens);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/estornarentrega")]
        Task<ApiData<bool>> EstornarEntrega(string itens);

        /// <summary>
        /// The last segment has a default value. /ObterMesaConta/12/3 matches with
        /// isAutoatendimento bound to "false", while /ObterMesaConta/12/3/true passes "true". The
        /// reply is a ResultadoDto rather than ApiData.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterMesaConta/{numero}/{idEmpresa}/{isAutoatendimento=false}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterMesaConta(string numero, string idEmpresa, string isAutoatendimento);

        /// <summary>
        /// This is a Wrapped POST whose body carries itens, idEmpresa and nomeUsuario as string
        /// properties. The reply is nested under SalvarResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/Salvar")]
        Task<ResultadoDto> Salvar(string itens, string idEmpresa, string nomeUsuario);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterItensConferenciaMesaConta/{mesaConta}/{idEmpresa}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<ItemMesaContaMobileDto>>> ObterItensConferenciaMesaConta(string mesaConta, string idEmpresa);

        /// <summary>
        /// larguraBobina is a path segment, so it arrives as a string and the contract does not
        /// check that it is numeric.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterDadosImpressaoConferencia/{mesaConta}/{idEmpresa}/{larguraBobina}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<Impressao>> ObterDadosImpressaoConferenciaMesaConta(string mesaConta, string idEmpresa, string larguraBobina);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterItensMapaMesas/{idEmpresa}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterItensMapaMesas(string idEmpresa);

        /// <summary>
        /// This operation is synchronous and returns an int inside ApiData instead of a Task.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterContadorSenha/{idEmpresa}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ApiData<int> ObterContadorSenha(string idEmpresa);

        /// <summary>
        /// Five body parameters require the Wrapped style, because Bare allows only one. The body
        /// carries itens, novoNumero, numeroMesa, idEmpresa and nomeUsuario as properties.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/Transferir")]
        Task<ResultadoDto> Transferir(string itens, string novoNumero, string numeroMesa, string idEmpresa, string nomeUsuario);

        /// <summary>
        /// This is Bare style, so the body is the EntregadorDto JSON itself. RemoverEntregador
        /// below takes the same shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "/RegistrarEntregador")]
        Task<ApiData<bool>> RegistrarEntregador(EntregadorDto entregador);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "/RemoverEntregador")]
        Task<ApiData<bool>> RemoverEntregador(EntregadorDto entregador);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "/RegistrarMesaContaCredito")]
        Task<ApiData<bool>> RegistrarMesaContaCredito(MesaContaCreditoDto mesaContaCredito);

        /// <summary>
        /// idEmpresa comes from the path and numeros from the query string. For example,
        /// /ObterMesaContaCreditoNaoUtilizado/3?numeros=10 binds "3" and "10", and if the query
        /// parameter is omitted, numeros is null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterMesaContaCreditoNaoUtilizado/{idEmpresa}?numeros={numeros}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterMesaContaCreditoNaoUtilizado(string idEmpresa, string numeros);

        /// <summary>
        /// This is a synchronous POST whose only input is the ids path segment. It declares no body
        /// parameter, and ids arrives as one string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/EstornarMesaContaCredito/{ids}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ApiData<bool> EstornarMesaContaCredito(string ids);
    }
}
