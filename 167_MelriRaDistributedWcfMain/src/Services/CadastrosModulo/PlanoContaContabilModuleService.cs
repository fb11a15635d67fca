/*
 * Exposes PlanoContaContabilDto records over WCF for searching active and inactive entries,
 * updating and adding. Each operation awaits the matching method of the injected
 * IPlanoContaContabilAppService and returns its result with no logic of its own, and WCF creates a
 * new instance per request under PerCall. The Permissao demands use Modulo 11, with Direito 1 for
 * the two searches, 3 for updating and 2 for adding.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PlanoContaContabilModuleService :
        IPlanoContaContabilModuleService
    {
        /// <summary>
        /// Assigned once in the constructor and only read afterwards by each operation.
        /// </summary>
        private readonly IPlanoContaContabilAppService _planoContaContabilAppService;

        public PlanoContaContabilModuleService(IPlanoContaContabilAppService planoContaContabilAppService)
        {
            _planoContaContabilAppService = planoContaContabilAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _planoContaContabilAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _planoContaContabilAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// The awaited result from Atualizar is returned as it is, and any exception it throws
        /// surfaces through this method's task.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 3)]
        public async Task<PlanoContaContabilDto> AtualizarAsync(PlanoContaContabilDto dto)
        {
            return await _planoContaContabilAppService.Atualizar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 2)]
        public async Task<PlanoContaContabilDto> AdicionarAsync(PlanoContaContabilDto dto)
        {
            return await _planoContaContabilAppService.Adicionar(dto);
        }
    }
}
