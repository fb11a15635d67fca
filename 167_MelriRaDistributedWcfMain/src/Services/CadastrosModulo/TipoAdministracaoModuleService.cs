/*
 * Exposes administration types over WCF by forwarding each call to the injected
 * ITipoAdministracaoAppService with no checks of its own. Each request runs on a fresh instance,
 * and no method carries a Permissao demand.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TipoAdministracaoModuleService : ITipoAdministracaoModuleService
    {
        private readonly ITipoAdministracaoAppService _tipoAdministracaoAppService;

        public TipoAdministracaoModuleService(ITipoAdministracaoAppService tipoAdministracaoAppService)
        {
            _tipoAdministracaoAppService = tipoAdministracaoAppService;
        }

        /// <summary>
        /// The DTO passes unchanged to Adicionar, and the result of the awaited call, or any
        /// exception it throws, comes back through this method's task.
        /// </summary>
        public async Task<TipoAdministracaoDto> AdicionarAsync(TipoAdministracaoDto doseDto)
        {
            return await _tipoAdministracaoAppService.Adicionar(doseDto);
        }

        /// <summary>
        /// A synchronous listing that returns whatever ObterTiposAdministracao yields, without any
        /// filtering here.
        /// </summary>
        public IEnumerable<TipoAdministracaoDto> ObterTiposAdministracao()
        {
            return _tipoAdministracaoAppService.ObterTiposAdministracao();
        }
    }
}
