/*
 * Exposes holiday operations over WCF in the same way as the other module services, but also
 * passes the injected IUsuarioIdentity into every application-service call. The application layer
 * therefore receives the identity along with the search text or DTO. Each operation first has a
 * Permissao demand for module IndustriasFeriados checked, then awaits the application service and
 * returns its result as is.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Feriados;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple
    )]
    [ApplicationErrorHandler]
    [Protected]
    public class FeriadoModuleService : IFeriadoModuleService
    {
        private readonly IFeriadoAppService _feriadoAppService;
        /// <summary>
        /// Instances are per call, so each request's instance holds the identity supplied when that
        /// instance was constructed.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies must come from the instance provider, since there is no parameterless
        /// constructor.
        /// </summary>
        public FeriadoModuleService(IFeriadoAppService feriadoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _feriadoAppService = feriadoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #region Implantação de Pesquisar Ativos

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasFeriados, Direito = (int)DireitosAplicacao.Pesquisa)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The identity is the first argument for both searches, but for Atualizar and
            // Adicionar it is the second, after the DTO.
            return await _feriadoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        #endregion

        #region Implantação de Atualizar

        /// <summary>
        /// Updating demands Atualizacao, while both searches share Pesquisa and adding demands
        /// Insercao.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasFeriados, Direito = (int)DireitosAplicacao.Atualizacao)]
        public async Task<FeriadoDto> AtualizarAsync(FeriadoDto dto)
        {
            return await _feriadoAppService.Atualizar(dto, _usuarioIdentity);
        }

        #endregion

        #region Implantação de Pesquisar Inativos

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasFeriados, Direito = (int)DireitosAplicacao.Pesquisa)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _feriadoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        #endregion

        #region Implantação de Adicionar

        [Permissao(SecurityAction.Demand, Modulo = (int)Modules.IndustriasFeriados, Direito = (int)DireitosAplicacao.Insercao)]
        public async Task<FeriadoDto> AdicionarAsync(FeriadoDto dto)
        {
            return await _feriadoAppService.Adicionar(dto, _usuarioIdentity);
        }

        #endregion
    }
}
