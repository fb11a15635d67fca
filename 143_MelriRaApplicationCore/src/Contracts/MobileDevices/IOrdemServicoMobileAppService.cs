/*
 * Declares the service-order operations for mobile clients, all returning ApiData. The first three
 * are synchronous: effect a MovimentacaoMobileDto, print it without effecting, or fetch a PDF by
 * id. The async members cover status types, status updates and attachments. An attachment is
 * addressed by a movement reference plus an object reference.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IOrdemServicoMobileAppService
    {
        ApiData<DadosMovimentacaoMobileDto> EfetivarDocumentoAuxiliarVendaOrdemServico(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterImpressoDocumentoAuxiliarVendaOrdemServicoSemEfetivar(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The only PDF call that takes a bool alongside the id; attachments themselves are added
        /// and listed through the object-attachment members below.
        /// </summary>
        ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterPdfOrdemServico(string id, bool imprimirImagensAnexas, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes no arguments at all, unlike every other member here, which takes an
        /// IUsuarioIdentity.
        /// </summary>
        Task<ApiData<IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto>>> ObterTiposStatus();
        Task<ApiData<MovimentacaoCompletaMobileDto>> AtualizarStatusOrdemServico(StatusOrdemServicoDto dto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<ResultadoFotoAnexoMobileDto>>> AdicionarAnexosObjeto(AnexosObjetoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<AnexoObjetoResumoMobileDto>>> ObterAnexosObjeto(string movimentacaoReferencia, string objetoReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Narrows ObterAnexosObjeto to a single file: the same two references plus a file name,
        /// yielding one image DTO instead of a list of summaries.
        /// </summary>
        Task<ApiData<AnexoObjetoImagemMobileDto>> ObterAnexoObjetoImagem(string movimentacaoReferencia, string objetoReferencia, string fileName, IUsuarioIdentity usuarioIdentity);
    }
}
