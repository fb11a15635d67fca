using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// This service is per call like the others. Module 157 uses right 1 for searches and right 3
    /// for updating and for filling the referenced tables into a given dto. Obtaining an empty dto
    /// with its reference tables requires right 2, the same right as adding, since that dto feeds
    /// the add flow.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class FormatoAroModuleService : IFormatoAroModuleService
    {
        /// <summary>
        /// The app service owns all rules. This class only checks permissions and forwards each
        /// call.
        /// </summary>
        private readonly IFormatoAroAppService _formatoAroAppService;

        /// <summary>
        /// The app service is injected per call and stored without a null check.
        /// </summary>
        public FormatoAroModuleService(IFormatoAroAppService formatoAroAppService)
        {
            _formatoAroAppService = formatoAroAppService;
        }

        /// <summary>
        /// Adiciona um formato de aro.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 157, Direito = 2)]
        public async Task<FormatoAroDto> AdicionarAsync(FormatoAroDto formatoAroDto)
            => await _formatoAroAppService.Adicionar(formatoAroDto);

        /// <summary>
        /// Busca formatos de aro ativos de forma textual perto da informação passada pelo usuário.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 157, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
            => await _formatoAroAppService.PesquisarAtivos(informacao, pagina, tamanho);

        /// <summary>
        /// Atualiza um formato de aro.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 157, Direito = 3)]
        public async Task<FormatoAroDto> AtualizarAsync(FormatoAroDto dto)
            => await _formatoAroAppService.Atualizar(dto);

        /// <summary>
        /// Busca formatos de aros inativos de forma textual perto da informação passada pelo usuário.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 157, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
            => await _formatoAroAppService.PesquisarInativos(informacao, pagina, tamanho);

        /// <summary>
        /// Preenche formatoAroDto com referencias do formato de aro.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 157, Direito = 3)]
        public async Task<FormatoAroDto> AtualizarDtoAsync(FormatoAroDto dto)
            => await _formatoAroAppService.PreencherDto(dto);

        /// <summary>
        /// Obtém um formatoAroDto com tabelas referenciadas.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 157, Direito = 2)]
        public async Task<FormatoAroDto> ObterDtoAsync()
            => await _formatoAroAppService.ObterDto();
    }
}
