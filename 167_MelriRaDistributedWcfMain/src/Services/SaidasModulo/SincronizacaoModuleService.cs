/*
 * Exposes one WCF operation that hands a collection name, a record id and a data payload, all
 * strings, to ISincronizacaoAppService.Sincronizar and awaits it. No user identity is injected or
 * passed on.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler, Protected]
    public class SincronizacaoModuleService : ISincronizacaoModuleService
    {
        private readonly ISincronizacaoAppService _sincronizacaoAppService;

        public SincronizacaoModuleService(ISincronizacaoAppService sincronizacaoAppService)
        {
            _sincronizacaoAppService = sincronizacaoAppService;
        }

        /// <summary>
        /// Demands Modulo 51 and Direito 46. The dados string is forwarded without being parsed or
        /// checked here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 51, Direito = 46)]
        public async Task Sincronizar(string colecao, string id, string dados)
        {
            await _sincronizacaoAppService.Sincronizar(colecao, id, dados);
        }
    }
}
