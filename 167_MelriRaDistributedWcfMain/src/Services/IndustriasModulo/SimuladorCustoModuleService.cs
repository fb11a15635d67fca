/*
 * Exposes SimuladorCusto retrieval over WCF by forwarding to ISimuladorCustoAppService.Obter with
 * the caller's IUsuarioIdentity. The two operations differ only in the validar flag they pass and
 * in whether a module-98 Permissao demand is attached.
 */
using System.ServiceModel;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class SimuladorCustoModuleService : ISimuladorCustoModuleService
    {
        private readonly ISimuladorCustoAppService _simuladorCustoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public SimuladorCustoModuleService(ISimuladorCustoAppService simuladorCustoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _simuladorCustoAppService = simuladorCustoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The caller chooses the validar flag, which is forwarded unchanged; access requires
        /// module 98, Direito 1.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 98, Direito = 1)]
        public async Task<SimuladorCustoDto> Obter(bool validar)
        {
            return await _simuladorCustoAppService.Obter(validar, _usuarioIdentity);
        }

        /// <summary>
        /// Always passes validar as false and carries no Permissao demand, so it yields what
        /// Obter(false) would, without the method-level check.
        /// </summary>
        public async Task<SimuladorCustoDto> ObterParaCadastro()
        {
            return await _simuladorCustoAppService.Obter(false, _usuarioIdentity);
        }
    }
}
