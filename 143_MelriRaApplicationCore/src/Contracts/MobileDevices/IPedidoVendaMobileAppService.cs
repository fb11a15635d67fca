/*
 * Declares the synchronous sales-order operations for mobile clients, each returning ApiData and
 * taking an IUsuarioIdentity. An order is read by a long number, effected or printed without
 * effecting from a MovimentacaoMobileDto, or printed from an existing string reference.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IPedidoVendaMobileAppService
    {
        ApiData<DadosMovimentacaoMobileDto> ObterPedidoVenda(long numero, IUsuarioIdentity usuarioIdentity);
        ApiData<DadosMovimentacaoMobileDto> EfetivarDocumentoAuxiliarVenda(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Accepts the same DTO as EfetivarDocumentoAuxiliarVenda but returns file data instead of
        /// movement data.
        /// </summary>
        ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterImpressoDocumentoAuxiliarVendaSemEfetivar(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterImpressoPedidoVenda(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
