/*
 * Declares the sale-record operations for mobile clients: emitting a fiscal document from a
 * sale-record string and a cash-register number, sending email from a string payload, and reading
 * document data by a movement reference. The two async members take an IUsuarioIdentity; the
 * synchronous read does not.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IRegistroVendaMobileAppService
    {
        Task<ApiData<Impressao>> EmitirDocumentoFiscal(string registroVenda, string numeroCaixa, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> EnviarEmail(string envioEmail, IUsuarioIdentity usuarioIdentity);
        ApiData<DadosMovimentacaoMobileDto> ObterDadosDocumentoFiscal(string movimentacaoMobileReferencia);
    }
}
