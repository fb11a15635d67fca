/*
 * Exposes dose registration as a WCF service: it adds a dose asynchronously and lists doses
 * synchronously, delegating both to IDoseAppService. It is the only service in this group without
 * an identity dependency, so neither call passes the caller's identity on.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Application.Main.Dto.Cadastros.Doses;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class DoseModuleService : IDoseModuleService
    {
        private readonly IDoseAppService _doseAppService;

        public DoseModuleService(IDoseAppService doseAppService)
        {
            _doseAppService = doseAppService;
        }
        public async Task<DoseDto> AdicionarAsync(DoseDto doseDto)
        {
            return await _doseAppService.Adicionar(doseDto);
        }

        /// <summary>
        /// This is synchronous, unlike AdicionarAsync. The sequence is returned exactly as the
        /// application service supplies it.
        /// </summary>
        public IEnumerable<DoseDto> ObterDoses()
        {
            return _doseAppService.ObterDoses();
        }
    }
}
