/*
 * Exposes line records over WCF by forwarding each call to one injected application service. Each
 * method casts that service to the narrower interface the operation needs and awaits its result
 * unchanged. WCF builds a fresh instance for every call, so the single field is never shared
 * between requests. The class-level error-handler and Protected attributes apply to every
 * operation.
 */
namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    using System.Security.Permissions;
    using System.ServiceModel;
    using System.Threading.Tasks;

    using Contracts.CadastrosModulo;

    using Core.Attributes;
    using Core.ErrorHandlers;    

    using Application.Core.Contracts.CadastrosModulo;
	using Application.Main.Dto.Cadastros.Linhas;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class LinhaModuleService : ILinhaModuleService
    {
        /// <summary>
        /// One object serves every operation, so it must implement each interface cast to below; if
        /// it does not, the matching call throws InvalidCastException.
        /// </summary>
        private readonly ILinhaAppService _linhaAppService;

        public LinhaModuleService(ILinhaAppService linhaAppService)
        {
            this._linhaAppService = linhaAppService;
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 181, Direito = 2)]
        public async Task<LinhaDto> AdicionarAsync(LinhaDto dto)
        {
            return (await ((IAdicionarAppService<LinhaDto>)_linhaAppService).Adicionar(dto));
        }

        /// <summary>
        /// Carries no Permissao attribute, so only the class-level attributes govern it.
        /// </summary>
        public async Task<Application.Main.Dto.PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return (await ((IPesquisaAtivosAppService)_linhaAppService).PesquisarAtivos(informacao, pagina, tamanho));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 181, Direito = 1)]
        public async Task<Application.Main.Dto.PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return (await ((IPesquisaInativosAppService)_linhaAppService).PesquisarInativos(informacao, pagina, tamanho));
        }

        /// <summary>
        /// Deactivation and reactivation declare the same Modulo and Direito pair.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 181, Direito = 3)]
        public async Task<LinhaDto> DesativarAsync(LinhaDto dto)
        {
            return (await ((IDesativarService<LinhaDto>)_linhaAppService).Desativar(dto));
        }

        [Permissao(Action = SecurityAction.Demand, Modulo = 181, Direito = 3)]
        public async Task<LinhaDto> AtivarAsync(LinhaDto dto) 
        {
            return (await ((IAtivarService<LinhaDto>)_linhaAppService).Ativar(dto));
        }
    }
}
