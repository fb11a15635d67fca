/*
 * Declares the orçamento contract. POST v1 commits a MovimentacaoMobileDto, POST v1/obterpdf
 * renders printable files from the same DTO without committing it, and GET v1/pdf/{id} returns the
 * files for an identifier. Both file operations return ArquivosDocumentoFiscalEletronicoMobileDto.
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
    public interface IOrcamentoController
    {
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1")]
        Task<ApiData<DadosMovimentacaoMobileDto>> EfetivarOrcamento(MovimentacaoMobileDto dto);

        /// <summary>
        /// It takes the same DTO as EfetivarOrcamento, so a client can obtain the printout before
        /// committing, and the literal obterpdf route keeps it apart from the bare v1 POST.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/obterpdf")]
        Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterImpressoOrcamentoSemEfetivar(
            MovimentacaoMobileDto dto);

        /// <summary>
        /// The id comes from the path as a string, and there is no request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/pdf/{id}")]
        Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterPdfOrcamento(string id);
    }
}
