/*
 * Exposes chart-of-accounts operations over WCF by forwarding each call to the injected
 * IPlanoContaAppService. Add, update, lookup and search reach it through casts to generic
 * application interfaces, which the injected object must also implement or the call throws
 * InvalidCastException; only ObterPlanosConta is called directly. No user identity is involved,
 * and each method except ObterPlanosConta carries a Permissao demand. PerCall mode gives each
 * request its own instance, so the single field is never shared between requests.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PlanoContaModuleService :IPlanoContaModuleService
    {
        private readonly IPlanoContaAppService _planoContaAppService;

        /// <summary>
        /// The application service comes from whatever creates the instance and is stored without a
        /// null check.
        /// </summary>
        public PlanoContaModuleService(IPlanoContaAppService planoContaAppService)
        {
            _planoContaAppService = planoContaAppService;
        }

        #region IAdicionar
        [Permissao(SecurityAction.Demand, Modulo = 33, Direito = 2)] //Incluir
        public async Task<PlanoContaDto> AdicionarAsync(PlanoContaDto dto)
        {
            return await ((IAdicionarAppService<PlanoContaDto>)_planoContaAppService).Adicionar(dto);
        }
        #endregion

        #region IAtualizar
        [Permissao(SecurityAction.Demand, Modulo = 33, Direito = 3)] //Alterar
        public async Task<PlanoContaDto> AtualizarAsync(PlanoContaDto dto)
        {
            return await ((IAtualizarAppService<PlanoContaDto>)_planoContaAppService).Atualizar(dto);
        }
        #endregion

        #region IPorCodigoUnico
        [Permissao(SecurityAction.Demand, Modulo = 33, Direito = 1)]//Consultar
        public async Task<PlanoContaDto> ObterPorCodigoUnicoAsync(string codigoUnico)
        {
            // Looks up one plan by its unique code string; what comes back for an unknown code is
            // decided by the application service.
            return await ((IPesquisaAppService<PlanoContaDto>)_planoContaAppService).ObterPorCodigoUnico(codigoUnico);
        }
        #endregion

        #region IResultado
        [Permissao(SecurityAction.Demand, Modulo = 33, Direito = 1)]//Consultar
        public async Task<IEnumerable<PlanoContaDto>> PesquisarAtivosAsync(string informacao)
        {
            // Active and inactive searches take one free-text informacao string and return a plain
            // sequence, not a paged PaginaEntityDto.
            return await ((IPesquisaAppService<PlanoContaDto>)_planoContaAppService).PesquisarAtivos(informacao);
        }
        [Permissao(SecurityAction.Demand, Modulo = 33, Direito = 1)]//Consultar
        public async Task<IEnumerable<PlanoContaDto>> PesquisarInativosAsync(string informacao)
        {
            return await ((IPesquisaAppService<PlanoContaDto>)_planoContaAppService).PesquisarInativos(informacao);
        }
        #endregion

        /// <summary>
        /// Synchronous and without a Permissao attribute, it returns whatever ObterPlanosConta
        /// yields and takes no filter argument.
        /// </summary>
        public IEnumerable<PlanoContaDto> ObterPlanosConta()
        {
            return _planoContaAppService.ObterPlanosConta();
        }
    }
}
