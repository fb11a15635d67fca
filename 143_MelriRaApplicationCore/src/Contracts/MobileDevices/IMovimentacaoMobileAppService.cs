/*
 * Declares the mobile movement contract. It covers issuing and processing fiscal documents from a
 * MovimentacaoMobileDto, emailing, reading document data, files and print data, listing pending or
 * typed auxiliary documents, status lookups, situation updates and cancellation. Every member
 * wraps its result in ApiData except ProcessarDocumentoFiscalVendaNaoConsumidor, which returns an
 * Impressao synchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IMovimentacaoMobileAppService
    {
        /// <summary>
        /// This member is async and wrapped in ApiData, whereas the processing member below takes
        /// the same inputs and returns an Impressao directly.
        /// </summary>
        Task<ApiData<DadosMovimentacaoMobileDto>> EmitirDocumentoFiscalVendaNaoConsumidor(
            MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        Impressao ProcessarDocumentoFiscalVendaNaoConsumidor(
            MovimentacaoMobileDto dto,
            IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> EnviarEmail(MovimentacaoMobileEnvioEmailDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// This member is synchronous and takes only the reference, with no user identity.
        /// </summary>
        ApiData<DadosMovimentacaoMobileDto> ObterDadosDocumentoFiscal(string movimentacaoMobileReferencia);
        Task<ApiData<DadosMovimentacaoMobileDto>> ObterArquivosDocumentoFiscalEletronico(
            string movimentacaoMobileReferencia,
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Looks up by id alone, with no identity, unlike ObterMovimentacaoCompletaMobilePorId.
        /// </summary>
        Task<ApiData<DadosMovimentacaoMobileDto>> ObterPorId(string id);
        Task<ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>> ObterDadosImpressaoDFe(
            string documentoFiscalId,
            IUsuarioIdentity usuarioIdentity);
        Task<ApiData<MesaContaMobileDto>> ObterItensDav(long numeroDav, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<MovimentacaoSimplificadaMobileDto>>> ObterDocumentosAuxiliaresVendaPendentes(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Filters by an integer origin code, whereas the pending variant above takes only the
        /// identity.
        /// </summary>
        Task<ApiData<IEnumerable<MovimentacaoSimplificadaMobileDto>>> ObterDocumentosAuxiliaresVendaPorTipo(int codigoOrigem,
                    IUsuarioIdentity usuarioIdentity);
        Task<ApiData<MovimentacaoCompletaMobileDto>> ObterMovimentacaoCompletaMobilePorId(string movimentacaoReferencia,
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Batch form that accepts a list of references and returns a list of status DTOs in one
        /// ApiData.
        /// </summary>
        Task<ApiData<List<MovimentacaoStatusMobileDto>>> ObterMovimentacaoStatusMobilePorIds(List<string> movimentacaoReferencia,
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// larguraBobinaImpressao arrives as a string alongside the document id.
        /// </summary>
        Task<ApiData<DadosMovimentacaoMobileDto>> ObterDadosImpressaoDocumentoFiscalConsumidorFinal(string documentoFiscalId,
            string larguraBobinaImpressao, 
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes a SituacaoDto and returns the complete movement DTO rather than only the new
        /// situation.
        /// </summary>
        Task<ApiData<MovimentacaoCompletaMobileDto>> AtualizarSituacao(SituacaoDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Identified by the document id, as ObterDadosImpressaoDFe is.
        /// </summary>
        Task<ApiData<DadosMovimentacaoMobileDto>> CancelarDocumentoFiscal(string documentoFiscalId,
            IUsuarioIdentity usuarioIdentity);
    }
}
