/*
 * Declares the pedido de venda (DAV) contract with the same commit, uncommitted-printout and
 * PDF-by-id routes as the orçamento contract, plus a synchronous lookup by número. Path values
 * arrive as strings, and the two POSTs read a MovimentacaoMobileDto from the JSON body.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IPedidoVendaController
    {
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1")]
        Task<ApiData<DadosMovimentacaoMobileDto>> EfetivarDocumentoAuxiliarVenda(
            MovimentacaoMobileDto dto);

        /// <summary>
        /// It uses the same DTO as EfetivarDocumentoAuxiliarVenda, so the printout can be produced
        /// without committing the document.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/obterpdf")]
        Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterImpressoDocumentoAuxiliarVendaSemEfetivar(
            MovimentacaoMobileDto dto);

        /// <summary>
        /// This single-variable route does not collide with the two-segment v1/pdf/{id}, and unlike
        /// the other operations here it returns synchronously.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/{numero}")]
        ApiData<DadosMovimentacaoMobileDto> ObterDav(string numero);

        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/pdf/{id}")]
        Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterPdfDav(string id);
    }
}
