/*
 * Exposes e-commerce order operations over WCF as thin wrappers. Each method carries a Permissao
 * demand naming a module and a right, then forwards its argument to the e-commerce application
 * service and returns that result unchanged. The injected user identity goes along on two of the
 * three calls, so the application layer knows which user is acting.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;


namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// PerCall makes WCF build a fresh instance for every request, so the two injected fields are
    /// never shared between requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class PedidoEcommerceModuleService : IPedidoEcommerceModuleService
    {
        private readonly IPedidoEcommerceAppService _pedidoEcommerceAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PedidoEcommerceModuleService(IPedidoEcommerceAppService pedidoEcommerceAppService, IUsuarioIdentity usuarioIdentity)
        {
            _pedidoEcommerceAppService = pedidoEcommerceAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.BTOB, Direito = Conquest.Acessar)]
        public async Task<PedidoEcommerceDto> ObterDto(PedidoEcommerce pedido)
        {
            return await _pedidoEcommerceAppService.ObterDto(pedido, _usuarioIdentity);
        }

        /// <summary>
        /// This demand names the Exportacao module with the Gerar right, unlike its two neighbours,
        /// which name BTOB.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.Exportacao, Direito = Conquest.Gerar)]
        public async Task<RetornoMovimentacaoDto> CriarMovimentacaoDto(PedidoEcommerceDto pedidoEcommerceDto)
        {
            return await _pedidoEcommerceAppService.CriarMovimentacaoDto(pedidoEcommerceDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.BTOB, Direito = Conquest.Atualizar)]
        public async Task<string> ObterXmlNFe(string numeroPedido)
        {
            // Only the order number is passed down; this lookup receives no user identity.
            return await _pedidoEcommerceAppService.ObterXmlNFe(numeroPedido);
        }
    }
}
