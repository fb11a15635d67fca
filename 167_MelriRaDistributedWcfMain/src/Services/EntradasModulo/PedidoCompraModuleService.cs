/*
 * Forwards add, update and effectuate-by-id calls for purchase orders to the injected app service,
 * passing the current-user identity, and returns the results unchanged. It has the same shape as
 * the inbound invoice service: same Modulo 41, NoProtected and PerCall settings. Its operations
 * demand Direito 16 instead of 17.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class PedidoCompraModuleService : IPedidoCompraModuleService
    {
        private readonly IPedidoCompraAppService _pedidoCompraAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PedidoCompraModuleService(IPedidoCompraAppService pedidoCompraAppService, IUsuarioIdentity usuarioIdentity)
        {
            _pedidoCompraAppService = pedidoCompraAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// All three operations demand the same pair, so a right granted here does not cover the
        /// invoice service, which uses 17.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 16)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            var retorno = await _pedidoCompraAppService.AdicionarAsync(dto, _usuarioIdentity);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 16)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            var retorno = await _pedidoCompraAppService.Efetivar(id, _usuarioIdentity);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 16)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            var retorno = await _pedidoCompraAppService.AtualizarAsync(dto, _usuarioIdentity);

            return retorno;
        }
    }
}
