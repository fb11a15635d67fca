/*
 * Lists production environments through the printer app service, then lists restaurant order items
 * for one environment and changes their status. Both order operations are scoped to the caller's
 * company. Listing environments demands module 4, while the order operations demand module 109, so
 * a caller may hold one permission without the other.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;


namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PainelPedidosModuleService :
        IPainelPedidosModuleService
    {
        private readonly IPedidoRestauranteAppService _appService;
        private readonly IImpressoraAppService _impressoraAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PainelPedidosModuleService(IPedidoRestauranteAppService appService, IUsuarioIdentity usuarioIdentity, IImpressoraAppService impressoraAppService)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
            _impressoraAppService = impressoraAppService;
        }

        /// <summary>
        /// No company id or identity is passed here, unlike the two order operations below.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 4, Direito = 1)]
        public async Task<IEnumerable<ImpressoraDto>> ObterAmbientesProducao()
        {
            return await _impressoraAppService.ObterAmbientesProducao();
        }

        [Permissao(SecurityAction.Demand, Modulo = 109, Direito = 1)]
        public async Task<IEnumerable<ItemPedidoRestauranteDto>> Obter(string ambienteProducaoReferenca)
        {
            // The environment reference is forwarded as given; the company id always comes from
            // the identity, not the client.
            return await _appService.ObterPedidos(_usuarioIdentity.IdEmpresa, ambienteProducaoReferenca);
        }

        [Permissao(SecurityAction.Demand, Modulo = 109, Direito = 1)]
        public async Task<IEnumerable<ItemPedidoRestauranteDto>> AlterarSituacao(IEnumerable<ItemPedidoRestauranteDto> itens,
            SituacaoItemPedidoRestaurante situacao)
        {
            // Company id and user name are taken from the identity, not from the client; the
            // returned items are what the app service yields after applying the new situacao to
            // the given items.
            return await _appService.AlterarSituacao(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, itens, situacao);
        }
    }
}
