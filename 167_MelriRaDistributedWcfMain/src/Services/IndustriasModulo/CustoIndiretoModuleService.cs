/*
 * Exposes indirect-cost operations as a WCF service by forwarding each call to
 * ICustoIndiretoAppService with the caller's IUsuarioIdentity. Each operation awaits the
 * application-service task and returns its result unchanged, so paging, validation and persistence
 * happen behind that interface. The searches, add and update each carry a Permissao demand under
 * one module value and differ only in the right value.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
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
	/// PerCall instancing gives every request a fresh instance, so the two injected fields are
	/// never shared between concurrent calls even though Multiple concurrency is allowed.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class CustoIndiretoModuleService : ICustoIndiretoModuleService
	{
		private readonly ICustoIndiretoAppService _custoIndiretoAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public CustoIndiretoModuleService(
			ICustoIndiretoAppService custoIndiretoAppService, 
			IUsuarioIdentity usuarioIdentity)
		{
			_custoIndiretoAppService = custoIndiretoAppService;
			_usuarioIdentity = usuarioIdentity;
		}

		/// <summary>
		/// Both searches demand the same right, and each passes the identity before the search text
		/// and page numbers.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 97, Direito = 1)]
		public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
			=> await _custoIndiretoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);

		[Permissao(SecurityAction.Demand, Modulo = 97, Direito = 3)]
		public async Task<CustoIndiretoDto> AtualizarAsync(CustoIndiretoDto dto)
			=> await _custoIndiretoAppService.Atualizar(dto, _usuarioIdentity);

		[Permissao(SecurityAction.Demand, Modulo = 97, Direito = 1)]
		public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
			=> await _custoIndiretoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);

		[Permissao(SecurityAction.Demand, Modulo = 97, Direito = 2)]
		public async Task<CustoIndiretoDto> AdicionarAsync(CustoIndiretoDto dto)
			=> await _custoIndiretoAppService.Adicionar(dto, _usuarioIdentity);

		/// <summary>
		/// The two DTO operations below carry no Permissao attribute, so no per-operation demand
		/// applies to them.
		/// </summary>
		public async Task<CustoIndiretoDto> ObterDtoAsync()
			=> await _custoIndiretoAppService.ObterDto(_usuarioIdentity);

		public async Task<CustoIndiretoDto> AtualizarDtoAsync(CustoIndiretoDto dto)
			=> await _custoIndiretoAppService.AtualizarDto(_usuarioIdentity, dto);
	}
}
