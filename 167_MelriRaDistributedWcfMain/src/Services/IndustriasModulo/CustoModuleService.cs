/*
 * Publishes the cost operations over WCF by relaying each request to ICustoAppService with the
 * current IUsuarioIdentity and returning the awaited result as it is. The searches, add and update
 * each carry a Permissao demand under one module value and differ only by right, while the two DTO
 * helpers carry none.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
	/// <summary>
	/// With PerCall instancing each request gets its own object, so the readonly fields hold one
	/// caller's dependencies for one call.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class CustoModuleService : ICustoModuleService
	{
		private readonly ICustoAppService _custoAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public CustoModuleService(
			ICustoAppService custoAppService, 
			IUsuarioIdentity usuarioIdentity)
		{
			_custoAppService = custoAppService;
			_usuarioIdentity = usuarioIdentity;
		}

		[Permissao(SecurityAction.Demand, Modulo = 94, Direito = 1)]
		public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
			=> await _custoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);

		[Permissao(SecurityAction.Demand, Modulo = 94, Direito = 3)]
		public async Task<CustoDto> AtualizarAsync(CustoDto dto)
			=> await _custoAppService.Atualizar(dto, _usuarioIdentity);

		[Permissao(SecurityAction.Demand, Modulo = 94, Direito = 1)]
		public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
			=> await _custoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);

		[Permissao(SecurityAction.Demand, Modulo = 94, Direito = 2)]
		public async Task<CustoDto> AdicionarAsync(CustoDto dto)
			=> await _custoAppService.Adicionar(dto, _usuarioIdentity);

		/// <summary>
		/// Unlike the indirect-cost service, no identity is passed here, because ObterDto is called
		/// with no arguments.
		/// </summary>
		public async Task<CustoDto> ObterDtoAsync()
			=> await _custoAppService.ObterDto();

		/// <summary>
		/// Identity goes first and the DTO second, the reverse of Atualizar and Adicionar above.
		/// </summary>
		public async Task<CustoDto> AtualizarDtoAsync(CustoDto dto)
			=> await _custoAppService.AtualizarDto(_usuarioIdentity, dto);
	}
}
