/*
 * Exposes indirect-cost incidence operations over WCF. Each of the four operations carries two
 * Permissao demands on module IndustriasIncidenciaCustoIndireto, one for Atualizacao and one for
 * Insercao. It then awaits the application service and returns its result unchanged. Unlike the
 * phase and holiday services, the searches here are declared with the same two rights as the edits
 * and name no Pesquisa right. No user identity is passed on, and no state is kept beyond the
 * injected service.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
    /// <summary>
    /// Per-call instancing builds a new instance for each request through an instance provider.
    /// That provider must supply the application service, since there is no parameterless
    /// constructor.
    /// </summary>
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple
    )]
    [ApplicationErrorHandler]
    [Protected]
    public class IncidenciaCustoIndiretoModuleService : IIncidenciaCustoIndiretoModuleService
    {
        private readonly IIncidenciaCustoIndiretoAppService _incidenciaCustoIndiretoAppService;

        public IncidenciaCustoIndiretoModuleService(IIncidenciaCustoIndiretoAppService incidenciaCustoIndiretoAppService)
        {
            _incidenciaCustoIndiretoAppService = incidenciaCustoIndiretoAppService;
        }

        #region Implantação de Pesquisar Ativos

        /// <summary>
        /// Both attributes name the same module and differ only in Direito. Each method lists its
        /// own pair, so changing the rights for one operation leaves the other three as they are.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCustoIndireto, Direito = (int)DireitosAplicacao.Atualizacao)]
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCustoIndireto, Direito = (int)DireitosAplicacao.Insercao)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // informacao, pagina and tamanho reach PesquisarAtivos unchanged, and this layer adds
            // no default or bound.
            return await _incidenciaCustoIndiretoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        #endregion

        #region Implantação de Atualizar

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCustoIndireto, Direito = (int)DireitosAplicacao.Atualizacao)]
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCustoIndireto, Direito = (int)DireitosAplicacao.Insercao)]
        public async Task<IncidenciaCustoIndiretoDto> AtualizarAsync(IncidenciaCustoIndiretoDto dto)
        {
            return await _incidenciaCustoIndiretoAppService.Atualizar(dto);
        }

        #endregion

        #region Implantação de Pesquisar Inativos

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCustoIndireto, Direito = (int)DireitosAplicacao.Atualizacao)]
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCustoIndireto, Direito = (int)DireitosAplicacao.Insercao)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            // Mirrors PesquisarAtivosAsync, forwarding the same three arguments to
            // PesquisarInativos.
            return await _incidenciaCustoIndiretoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        #endregion

        #region Implantação de Adicionar

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCustoIndireto, Direito = (int)DireitosAplicacao.Atualizacao)]
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCustoIndireto, Direito = (int)DireitosAplicacao.Insercao)]
        public async Task<IncidenciaCustoIndiretoDto> AdicionarAsync(IncidenciaCustoIndiretoDto dto)
        {
            return await _incidenciaCustoIndiretoAppService.Adicionar(dto);
        }

        #endregion
    }
}
