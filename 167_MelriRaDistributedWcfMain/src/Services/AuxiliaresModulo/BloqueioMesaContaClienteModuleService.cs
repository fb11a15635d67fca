/*
 * Blocks, unblocks and reports on an item identified by a number and a TipoMesaContaCliente, each
 * action under its own module 50 right code. Every call passes the caller's identity to
 * IBloqueioMesaContaClienteAppService.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class BloqueioMesaContaClienteModuleService : IBloqueioMesaContaClienteModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IBloqueioMesaContaClienteAppService _appService;

        public BloqueioMesaContaClienteModuleService(
            IUsuarioIdentity usuarioIdentity,
            IBloqueioMesaContaClienteAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 50, Direito = 50)]
        public void Bloquear(long numero, TipoMesaContaCliente tipo)
        {
            // Synchronous and void, so WCF replies only after the application call returns, and
            // any exception it throws ends the operation.
            _appService.Bloquear(numero, tipo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 50, Direito = 51)]
        public void Desbloquear(long numero, TipoMesaContaCliente tipo)
        {
            _appService.Desbloquear(numero, tipo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 50, Direito = 36)]
        public Task<IEnumerable<HistoricoBloqueioMesaContaDto>> ObterRelatorio(long numero)
        {
            // The application task is returned without await, so no extra state machine is built.
            // An exception thrown before that task exists escapes this method directly instead of
            // faulting a task.
            return _appService.ObterRelatorio(numero, _usuarioIdentity);
        }
    }
}
