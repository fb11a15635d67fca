/*
 * Exposes the production-phase operations as a WCF service. Each of the four operations has a
 * Permissao demand for module IndustriasFases checked. It then awaits the matching call on the
 * injected application service and returns that result unchanged. The injected service is the only
 * state, and no call order is needed between the operations.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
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
    /// PerCall gives every request its own instance, so concurrent callers never share the readonly
    /// field, even with ConcurrencyMode.Multiple.
    /// </summary>
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple
    )]
    [ApplicationErrorHandler]
    [Protected]
    public class FaseProducaoModuleService : IFaseProducaoModuleService
    {
        private readonly IFaseProducaoAppService _faseProducaoAppService;

        /// <summary>
        /// There is no parameterless constructor, so hosting needs an instance provider that
        /// supplies the application service.
        /// </summary>
        public FaseProducaoModuleService(IFaseProducaoAppService faseProducaoAppService)
        {
            _faseProducaoAppService = faseProducaoAppService;
        }

        #region Implantação de Pesquisar Ativos

        /// <summary>
        /// Searching needs only the Pesquisa right. The values of pagina and tamanho are passed on
        /// as received, and this layer does no range check on them.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasFases, Direito = (int)DireitosAplicacao.Pesquisa)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _faseProducaoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        #endregion

        #region Implantação de Atualizar

        /// <summary>
        /// Updating and adding each demand one distinct right, Atualizacao here and Insercao below,
        /// unlike the cost-incidence services, which demand both on every operation.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasFases, Direito = (int)DireitosAplicacao.Atualizacao)]
        public async Task<FaseProducaoDto> AtualizarAsync(FaseProducaoDto dto)
        {
            return await _faseProducaoAppService.Atualizar(dto);
        }

        #endregion

        #region Implantação de Pesquisar Inativos

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasFases, Direito = (int)DireitosAplicacao.Pesquisa)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _faseProducaoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        #endregion

        #region Implantação de Adicionar

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasFases, Direito = (int)DireitosAplicacao.Insercao)]
        public async Task<FaseProducaoDto> AdicionarAsync(FaseProducaoDto dto)
        {
            return await _faseProducaoAppService.Adicionar(dto);
        }

        #endregion
    }
}
