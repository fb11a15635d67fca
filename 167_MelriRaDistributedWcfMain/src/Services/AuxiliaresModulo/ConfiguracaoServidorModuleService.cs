/*
 * Forwards server-configuration requests from the WCF endpoint to IConfiguracaoServidorAppService
 * and chooses, per operation, how much of the caller's identity to pass. Obter and IsPafNfce pass
 * only IdEmpresa, AlterarTipoEmissao passes the whole identity, and ObterBackupsRestaurados passes
 * none.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.ConfiguracoesServidorModulo;
using MelriRa.Application.Main.Dto.Auxiliares.BackupsRestaurados;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ConfiguracaoServidorModuleService : IConfiguracaoServidorModuleService
    {
        private readonly IConfiguracaoServidorAppService _configuracaoServidorAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ConfiguracaoServidorModuleService(IConfiguracaoServidorAppService configuracaoServidorAppService, 
                                            IUsuarioIdentity usuarioIdentity)
        {
            _configuracaoServidorAppService = configuracaoServidorAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        public ConfiguracaoServidorDto Obter()
        {
            // Only the company id reaches the app service, not the rest of the identity.
            return _configuracaoServidorAppService.Obter(_usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<BackupRestauradoDto>> ObterBackupsRestaurados()
        {
            // No identity is passed, so this layer does not limit the list to the caller's
            // company.
            return await _configuracaoServidorAppService.ObterBackupsRestaurados();
        }

        public Task<bool> IsPafNfce()
        {
            // Returns the app-service task directly instead of awaiting it, so its result or fault
            // passes straight through to WCF.
            return _configuracaoServidorAppService.IsPafNfce(_usuarioIdentity.IdEmpresa);
        }

        public void AlterarTipoEmissao(ConfiguracaoServidorDto configuracao)
        {
            _configuracaoServidorAppService.AlterarTipoEmissao(configuracao, _usuarioIdentity);
        }
    }
}
