/*
 * Publishes group registration as a WCF service that forwards each request to IGrupoAppService and
 * returns the awaited result as is. All four methods demand module 3, with right 2 for adding, 3
 * for updating and 1 for both searches. Being PerCall, each request gets its own instance and its
 * own reference to the app service.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    ///     Implementação do serviço GrupoModuleService
    ///     Utiliza as classes de relacionamento entre dependências
    /// </summary>
    [ApplicationErrorHandler]
    [Protected]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class GrupoModuleService : IGrupoModuleService
    {
        private readonly IGrupoAppService _grupoAppService;

        /// <summary>
        /// The app service arrives only through this constructor, so the host must use an instance
        /// provider that can build it, since WCF's default provider needs a parameterless
        /// constructor.
        /// </summary>
        public GrupoModuleService(IGrupoAppService grupoAppService)
        {
            _grupoAppService = grupoAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = 2)]
        public async Task<GrupoDto> AdicionarAsync(GrupoDto grupoDto)
        {
            return await _grupoAppService.Adicionar(grupoDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = 3)]
        public async Task<GrupoDto> AtualizarAsync(GrupoDto grupoDto)
        {
            return await _grupoAppService.Atualizar(grupoDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _grupoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Has the same signature and right value as PesquisarAtivosAsync and differs only in
        /// calling PesquisarInativos.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 3, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _grupoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
