/*
 * Exposes cost incidence operations over WCF in the same shape as the indirect-cost service. Every
 * operation has two Permissao demands on module IndustriasIncidenciaCusto, Atualizacao and
 * Insercao, then awaits the application service and hands back its result without change. The
 * injected application service is the only state, and no user identity reaches the application
 * layer.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;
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
    /// PerCall instancing gives each request its own instance, so under ConcurrencyMode.Multiple
    /// two calls never share the field.
    /// </summary>
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple
    )]
    [ApplicationErrorHandler]
    [Protected]
    public class IncidenciaCustoModuleService : IIncidenciaCustoModuleService
    {
        private readonly IIncidenciaCustoAppService _incidenciaCustoAppService;

        /// <summary>
        /// Needs an instance provider to supply the application service, since there is no
        /// parameterless constructor.
        /// </summary>
        public IncidenciaCustoModuleService(IIncidenciaCustoAppService incidenciaCustoAppService)
        {
            _incidenciaCustoAppService = incidenciaCustoAppService;
        }
        #region Implantação de Pesquisar Ativos

        /// <summary>
        /// Here Atualizacao is listed before Insercao, while the other three operations list
        /// Insercao first. Each still names both rights for the same module.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCusto, Direito = (int)DireitosAplicacao.Atualizacao)]
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCusto, Direito = (int)DireitosAplicacao.Insercao)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _incidenciaCustoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        #endregion

        #region Implantação de Atualizar

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCusto, Direito = (int)DireitosAplicacao.Insercao)]
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCusto, Direito = (int)DireitosAplicacao.Atualizacao)]
        public async Task<IncidenciaCustoDto> AtualizarAsync(IncidenciaCustoDto dto)
        {
            // The DTO is handed over as received, and the caller gets whatever DTO Atualizar
            // returns.
            return await _incidenciaCustoAppService.Atualizar(dto);
        }

        #endregion

        #region Implantação de Pesquisar Inativos

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCusto, Direito = (int)DireitosAplicacao.Insercao)]
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCusto, Direito = (int)DireitosAplicacao.Atualizacao)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            // Forwards the same three search arguments as the active search, with no bound check
            // in this layer.
            return await _incidenciaCustoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        #endregion

        #region Implantação de Adicionar

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCusto, Direito = (int)DireitosAplicacao.Insercao)]
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasIncidenciaCusto, Direito = (int)DireitosAplicacao.Atualizacao)]
        public async Task<IncidenciaCustoDto> AdicionarAsync(IncidenciaCustoDto dto)
        {
            return await _incidenciaCustoAppService.Adicionar(dto);
        }

        #endregion
    }
}
