/*
 * Saves and reads notification options through IOpcaoNotificacaoAppService. Reads are guarded by
 * module 111, right 1, and saves by rights 2 and 3 of the same module. It takes no user identity,
 * so neither call is scoped by company or user here.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class OpcaoNotificacaoModuleService :
        IOpcaoNotificacaoModuleService
    {
        private readonly IOpcaoNotificacaoAppService _opcaoNotificacaoAppService;

        public OpcaoNotificacaoModuleService(IOpcaoNotificacaoAppService opcaoNotificacaoAppService)
        {
            _opcaoNotificacaoAppService = opcaoNotificacaoAppService;
        }

        /// <summary>
        /// Two demands are declared on one method; how they combine is decided by the Permissao
        /// attribute.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 111, Direito = 2)]
        [Permissao(SecurityAction.Demand, Modulo = 111, Direito = 3)]
        public async Task Salvar(IEnumerable<OpcaoNotificacaoDto> dtos)
        {
            // The whole collection goes to the app service in one call, so a batch of options is
            // saved together within one request.
            await _opcaoNotificacaoAppService.Salvar(dtos);
        }

        [Permissao(SecurityAction.Demand, Modulo = 111, Direito = 1)]
        public async Task<IEnumerable<OpcaoNotificacaoDto>> Obter()
        {
            return await _opcaoNotificacaoAppService.Obter();
        }
    }
}
