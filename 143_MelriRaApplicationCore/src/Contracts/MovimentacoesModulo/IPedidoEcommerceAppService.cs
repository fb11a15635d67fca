/*
 * Declares three async operations on e-commerce orders. ObterDto's PedidoEcommerceDto result is
 * the input type of CriarMovimentacaoDto, so a PedidoEcommerce reaches a RetornoMovimentacaoDto
 * through both calls. ObterXmlNFe alone takes no IUsuarioIdentity.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IPedidoEcommerceAppService
    {
        Task<string> ObterXmlNFe(string numeroPedido);
        Task<PedidoEcommerceDto> ObterDto(PedidoEcommerce pedido, IUsuarioIdentity usuarioIdentity);
        Task<RetornoMovimentacaoDto> CriarMovimentacaoDto(PedidoEcommerceDto pedidoEcommerceDto, IUsuarioIdentity usuarioIdentity);
    }
}
