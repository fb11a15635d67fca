/*
 * Exposes custom-type maintenance over WCF, covering add, activate, deactivate and paged searches
 * of active or inactive records. Each operation is forwarded to the injected
 * ITipoPersonalizadoAppService and awaited. Unlike the price-table and state-taxation services
 * beside it, this service holds no user identity, so the app service receives only the DTO or the
 * search arguments. Each operation declares its right on the TipoPersonalizado module through a
 * Permissao attribute.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
	/// <summary>
	/// A fresh instance serves each call, so the single field is set per request and nothing
	/// carries over between calls.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class TipoPersonalizadoModuleService : ITipoPersonalizadoModuleService
	{
		private readonly ITipoPersonalizadoAppService _tipoPersonalizadoAppService;

		public TipoPersonalizadoModuleService(ITipoPersonalizadoAppService tipoPersonalizadoAppService)
		{
			_tipoPersonalizadoAppService = tipoPersonalizadoAppService;
		}

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TipoPersonalizado, Direito = (int)Direitos.Incluir)]
        public async Task<TipoPersonalizadoDto> AdicionarAsync(TipoPersonalizadoDto tipoPersonalizadoDto)
			=> await _tipoPersonalizadoAppService.Adicionar(tipoPersonalizadoDto);

        /// <summary>
        /// Deactivation and activation share the Alterar right rather than having one of their own.
        /// Both pass the whole DTO rather than a key.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TipoPersonalizado, Direito = (int)Direitos.Alterar)]
        public async Task<TipoPersonalizadoDto> DesativarAsync(TipoPersonalizadoDto dto)
			=> await _tipoPersonalizadoAppService.Desativar(dto);

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TipoPersonalizado, Direito = (int)Direitos.Alterar)]
        public async Task<TipoPersonalizadoDto> AtivarAsync(TipoPersonalizadoDto dto)
			=> await _tipoPersonalizadoAppService.Ativar(dto);

        /// <summary>
        /// Search text, page and size go through unchanged. The two searches differ only in which
        /// app service method they call.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TipoPersonalizado, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
            => await _tipoPersonalizadoAppService.PesquisarAtivos(informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TipoPersonalizado, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
            => await _tipoPersonalizadoAppService.PesquisarInativos(informacao, pagina, tamanho);
    }
}
