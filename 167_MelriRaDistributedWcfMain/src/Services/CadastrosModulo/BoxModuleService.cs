using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// Per-call instances keep each request isolated. All box operations demand rights on module
    /// 137: 1 for both searches, 2 for adding, and 3 for activating or deactivating.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class BoxModuleService : IBoxModuleService
    {
        /// <summary>
        /// Each operation forwards to this service unchanged and awaits its result, so its
        /// exceptions reach the ApplicationErrorHandler.
        /// </summary>
        private readonly IBoxAppService _boxAppService;

        /// <summary>
        /// The instance is created per request through injection. The argument is stored without
        /// validation.
        /// </summary>
        public BoxModuleService(IBoxAppService boxAppService)
        {
            _boxAppService = boxAppService;
        }

        /// <summary>
        /// Adiciona um box.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 137, Direito = 2)]
        public async Task<BoxDto> AdicionarAsync(BoxDto boxDto)
            => await _boxAppService.Adicionar(boxDto);

        /// <summary>
        /// Busca boxes ativos de forma textual perto da informação passada pelo usuário.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 137, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
            => await _boxAppService.PesquisarAtivos(informacao, pagina, tamanho);

        /// <summary>
        /// Busca boxes inativos de forma textual perto da informação passada pelo usuário.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 137, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
            => await _boxAppService.PesquisarInativos(informacao, pagina, tamanho);

        /// <summary>
        /// Desativa um box.
        /// </summary>
        /// <param name="dto">id do box, dataDesativacao e usuarioDesativacao.</param>
        [Permissao(SecurityAction.Demand, Modulo = 137, Direito = 3)]
        public async Task<BoxDto> DesativarAsync(BoxDto dto)
            => await _boxAppService.Desativar(dto);

        /// <summary>
        /// Ativa um box.
        /// </summary>
        /// <param name="dto">id do box, dataAtivacao e usuarioAtivacao.</param>
        [Permissao(SecurityAction.Demand, Modulo = 137, Direito = 3)]
        public async Task<BoxDto> AtivarAsync(BoxDto dto)
            => await _boxAppService.Ativar(dto);
    }
}
