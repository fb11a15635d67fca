/*
 * Declares three synchronous budget operations for mobile clients, each returning ApiData and
 * taking an IUsuarioIdentity. Two accept the full MovimentacaoMobileDto, while ObterPdfOrcamento
 * works from a string reference.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IOrcamentoMobileAppService
    {
        ApiData<DadosMovimentacaoMobileDto> EfetivarOrcamento(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes the same MovimentacaoMobileDto as EfetivarOrcamento but returns file data rather
        /// than movement data.
        /// </summary>
        ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterImpressoOrcamentoSemEfetivar(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterPdfOrcamento(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
