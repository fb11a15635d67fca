/*
 * Exposes profession records over WCF by forwarding each operation to the injected profession
 * application service and returning its result unchanged. Each operation demands a Permissao right
 * on module 12 before it runs: right 2 to add, right 3 to activate or deactivate, and right 1 for
 * the two paged searches.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Profissoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using PaginaEntityDto = MelriRa.Application.Main.Dto.PaginaEntityDto;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall gives each request its own service instance, so the single app-service field is
    /// never shared between requests even though Multiple concurrency is allowed.
    /// </summary>
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ProfissaoModuleService : IProfissaoModuleService
    {
        private readonly IProfissaoAppService _profissaoAppService;

        public ProfissaoModuleService(IProfissaoAppService profissaoAppService)
        {
            _profissaoAppService = profissaoAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 12, Direito = 2)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<ProfissaoDto> AdicionarAsync(ProfissaoDto profissaoDto)
        {
            return await _profissaoAppService.Adicionar(profissaoDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 12, Direito = 3)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<ProfissaoDto> DesativarAsync(ProfissaoDto dto)
        {
            // Deactivation needs right 3 (Alterar) rather than a right of its own, and the DTO is
            // passed through exactly as received.
            return await _profissaoAppService.Desativar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 12, Direito = 3)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<ProfissaoDto> AtivarAsync(ProfissaoDto dto)
        {
            // Activation uses the same right 3 as deactivation, so any caller allowed to do one
            // can also do the other.
            return await _profissaoAppService.Ativar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 12, Direito = 1)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // Search text and paging values reach the app service untouched; because they are
            // shorts, the page number and page size cannot exceed 32767.
            return await _profissaoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 12, Direito = 1)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            // Same paging contract as the active search, applied to inactive records, and likewise
            // gated only by right 1 (Consultar).
            return await _profissaoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
