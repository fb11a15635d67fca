/*
 * Declares the WCF contract that mobile restaurant clients call over plain HTTP with JSON, adding
 * its own operations to those inherited from IMobileModuleService. GET operations take every input
 * from URI path segments, POST operations read a wrapped JSON body, and three operations return
 * raw image streams. Most results come back wrapped in ResultadoDto or ApiData<T>. The counter and
 * sequence reads are synchronous, while the other non-stream operations return tasks.
 */
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IRestauranteMobileModuleService : IMobileModuleService
    {
        /// <summary>
        /// Each {name} in a UriTemplate binds to the parameter with the same name. WCF requires
        /// path variables to be strings, so ids and numeric-looking values are typed string and the
        /// implementation has to parse them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterCardapios/{idEmpresa}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterCardapios(string idEmpresa);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterItensMapaMesas/{idEmpresa}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterItensMapaMesas(string idEmpresa);

        /// <summary>
        /// The last segment has a default value: /ObterMesaConta/12/abc binds isAutoatendimento to
        /// the string "false", while /ObterMesaConta/12/abc/true binds it to "true".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterMesaConta/{numero}/{idEmpresa}/{isAutoatendimento=false}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterMesaConta(string numero, string idEmpresa, string isAutoatendimento);


        /// <summary>
        /// With the wrapped body style, the JSON body is one object with a property per parameter,
        /// for example {"itens": "...", "idEmpresa": "...", "nomeUsuario": "..."}. Because itens is
        /// a string, it must be sent as a JSON string value, not as a nested array or object.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped,
            UriTemplate = "/Salvar")]
        Task<ResultadoDto> Salvar(string itens, string idEmpresa, string nomeUsuario);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterConferenciaMesaConta/{mesaConta}/{idEmpresa}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterConferenciaMesaConta(string mesaConta, string idEmpresa);

        /// <summary>
        /// Paging arrives as path text: /ObterProdutosEmpresa/2/50/xyz gives pagina "2" and tamanho
        /// "50". The contract itself accepts non-numeric text in these segments.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterProdutosEmpresa/{pagina}/{tamanho}/{empresaReferencia}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterProdutosEmpresa(string pagina, string tamanho, string empresaReferencia);

        /// <summary>
        /// This uses the same wrapped-body rule as Salvar, so the body needs string properties
        /// named order, idEmpresa, numeroCaixa and larguraImpressora.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped,
            UriTemplate = "/emitirdocumentofiscal")]
        Task<ApiData<Impressao>> emitirDocumentoFiscal(string order, string idEmpresa, string numeroCaixa,
            string larguraImpressora);

        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped,
            UriTemplate = "/enviaremail")]
        Task<ApiData<bool>> enviarEmail(string envioEmail, string idEmpresa);

        /// <summary>
        /// The route literal is /ObterDadosImpressaoConferencia, which is not the method name, so
        /// URLs must be built from the template.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "/ObterDadosImpressaoConferencia/{mesaConta}/{idEmpresa}/{larguraBobina}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<Impressao>> ObterDadosImpressaoConferenciaMesaConta(string mesaConta, string idEmpresa,
            string larguraBobina);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterItensConferenciaMesaConta/{mesaConta}/{idEmpresa}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<Application.Main.Dto.Cadastros.Mobile.ItemMesaContaMobileDto>>> ObterItensConferenciaMesaConta(
            string mesaConta, string idEmpresa);

        /// <summary>
        /// This operation is synchronous, unlike the task-returning ones above it, and WCF accepts
        /// both forms in one contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterContadorSenha/{idEmpresa}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        ApiData<int> ObterContadorSenha(string idEmpresa);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterSequenciaTotemAutoatendimento/{idEmpresa}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        ApiData<long> ObterSequenciaTotemAutoatendimento(string idEmpresa);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterSequenciaPedirMenu/{idEmpresa}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        ApiData<long> ObterSequenciaPedirMenu(string idEmpresa);

        /// <summary>
        /// When an operation returns Stream, WCF's web model writes the stream's bytes as the raw
        /// response body, so the JSON response format does not shape this reply. ServiceKnownType
        /// allows a MemoryStream to be returned for the declared Stream.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterImagemRenderizada/{cardapioReferencia}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        [ServiceKnownType(typeof(System.IO.MemoryStream))]
        Stream ObterImagemRenderizada(string cardapioReferencia);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterImagemRenderizadaMenu/{menuReferencia}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        [ServiceKnownType(typeof(System.IO.MemoryStream))]
        Stream ObterImagemRenderizadaMenu(string menuReferencia);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterImagemRenderizadaGrupoMenu/{grupoMenuReferencia}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        [ServiceKnownType(typeof(System.IO.MemoryStream))]
        Stream ObterImagemRenderizadaGrupoMenu(string grupoMenuReferencia);
    }
}
