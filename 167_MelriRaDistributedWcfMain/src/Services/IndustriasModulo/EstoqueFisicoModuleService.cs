/*
 * Serves physical-stock records over WCF by forwarding each call to IEstoqueFisicoAppService and
 * adding the caller's IUsuarioIdentity where the application method takes it. Besides add, update
 * and the active and inactive searches, it exposes internal-movement calls that fetch a movement
 * DTO, list the items for an origin stock reference and save a movement. All three movement calls
 * share one right value, which is separate from the rights on the record operations.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
	/// <summary>
	/// PerCall instancing means each request builds its own instance, so the fields are not shared
	/// across concurrent requests.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class EstoqueFisicoModuleService : IEstoqueFisicoModuleService
	{
		private readonly IEstoqueFisicoAppService _appService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public EstoqueFisicoModuleService(
			IEstoqueFisicoAppService appService,
			IUsuarioIdentity usuarioIdentity)
		{
			_appService = appService;
			_usuarioIdentity = usuarioIdentity;
		}

		[Permissao(SecurityAction.Demand, Modulo = 101, Direito = 2)]
		public async Task<EstoqueFisicoDto> AdicionarAsync(EstoqueFisicoDto dto)
			=> await _appService.Adicionar(dto, _usuarioIdentity);

		[Permissao(SecurityAction.Demand, Modulo = 101, Direito = 3)]
		public async Task<EstoqueFisicoDto> AtualizarAsync(EstoqueFisicoDto dto)
			=> await _appService.Atualizar(dto, _usuarioIdentity);

		[Permissao(SecurityAction.Demand, Modulo = 101, Direito = 1)]
		public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
			=> await _appService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);

		[Permissao(SecurityAction.Demand, Modulo = 101, Direito = 1)]
		public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
			=> await _appService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);

		/// <summary>
		/// ObterDto demands the same right as AdicionarAsync rather than the search right, so
		/// access to it follows the add right.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 101, Direito = 2)]
		public async Task<EstoqueFisicoDto> ObterDtoAsync()
			=> await _appService.ObterDto(_usuarioIdentity);

		[Permissao(SecurityAction.Demand, Modulo = 101, Direito = 53)]
		public async Task<EstoqueFisicoMovimentacaoInternaDto> ObterMovimentacaoInternaDtoAsync()
			=> await _appService.ObterMovimentacaoInternaDto(_usuarioIdentity);

		/// <summary>
		/// Only the origin reference string is passed on, so no identity reaches the application
		/// service for this lookup.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 101, Direito = 53)]
		public async Task<IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto>> ObterItensMovimentacaoInternaDtoAsync(string estoqueFisicoOrigemReferencia)
			=> await _appService.ObterItensMovimentacaoInternaDto(estoqueFisicoOrigemReferencia);

		/// <summary>
		/// The identity is passed after the DTO here, matching Adicionar and Atualizar.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 101, Direito = 53)]
		public async Task SalvarMovimentacaoInternaAsync(EstoqueFisicoMovimentacaoInternaDto movimentacaoInternaDto)
			=> await _appService.SalvarMovimentacaoInterna(movimentacaoInternaDto, _usuarioIdentity);
	}
}
