/*
 * Offers adding and listing of NaturezaOperacaoDto records over WCF, and each call awaits
 * INaturezaOperacaoAppService and returns its result. The class has the same PerCall,
 * ApplicationErrorHandler and Protected attributes as the other services here, but neither of its
 * two methods carries its own Permissao attribute.
 */
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class NaturezaOperacaoModuleService : 
        INaturezaOperacaoModuleService
    {
        private readonly INaturezaOperacaoAppService _naturezaOperacaoAppService;

        public NaturezaOperacaoModuleService(INaturezaOperacaoAppService naturezaOperacaoAppService)
        {
            _naturezaOperacaoAppService = naturezaOperacaoAppService;
        }

        public async Task<NaturezaOperacaoDto> AdicionarAsync(NaturezaOperacaoDto naturezaOperacaoDto)
        {
            return await _naturezaOperacaoAppService.Adicionar(naturezaOperacaoDto);
        }

        /// <summary>
        /// Calls the app service's Obter with no search text or paging arguments, unlike the
        /// PesquisarAtivos operations of the other services, and returns the collection it yields.
        /// </summary>
        public async Task<IEnumerable<NaturezaOperacaoDto>> Obter()
        {
            return await _naturezaOperacaoAppService.Obter();
        }
    }
}
