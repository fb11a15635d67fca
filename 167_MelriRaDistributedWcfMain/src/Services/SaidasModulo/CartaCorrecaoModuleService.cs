/*
 * Exposes correction-letter operations as a per-call WCF service that delegates each one to the
 * application service: add, update, transmit, fetch XML and advanced search. Every operation
 * carries a Permissao demand on the CartasCorrecoes module, and the class is marked Protected. All
 * calls except the search also pass the injected user identity to the app service.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class CartaCorrecaoModuleService : ICartaCorrecaoModuleService, IPesquisaAvancadaService, IAdicionar<CartaCorrecaoDto>, IAtualizar<CartaCorrecaoDto>
	{
		private readonly ICartaCorrecaoAppService _cartaCorrecaoAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public CartaCorrecaoModuleService(ICartaCorrecaoAppService cartaCorrecaoAppService, IUsuarioIdentity usuarioIdentity)
		{
			_cartaCorrecaoAppService = cartaCorrecaoAppService;
			_usuarioIdentity = usuarioIdentity;
		}

		/// <summary>
		/// Updating requires the Alteracao right, while adding (below) requires Cadastro.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.CartasCorrecoes, Direito = DirectEnumDto.Alteracao)]
		public async Task<CartaCorrecaoDto> AtualizarAsync(CartaCorrecaoDto dto)
		{
			return await _cartaCorrecaoAppService.Atualizar(dto, _usuarioIdentity);
		}

		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.CartasCorrecoes, Direito = DirectEnumDto.Cadastro)]
		public async Task<CartaCorrecaoDto> AdicionarAsync(CartaCorrecaoDto dto)
		{
			return await _cartaCorrecaoAppService.Adicionar(dto, _usuarioIdentity);
		}

		/// <summary>
		/// Transmission is guarded by the same Alteracao right as updating, not by a separate
		/// right.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.CartasCorrecoes, Direito = DirectEnumDto.Alteracao)]
		public async Task<CartaCorrecaoDto> TransmitirAsync(string id)
		{
			return await _cartaCorrecaoAppService.Transmitir(id, _usuarioIdentity);
		}

		/// <summary>
		/// Looks the XML up by access key, and the user identity goes along with the key.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.CartasCorrecoes, Direito = DirectEnumDto.Consulta)]
		public async Task<string> ObterXmlCartaCorrecaoAsync(string chaveAcesso)
		{
			return await _cartaCorrecaoAppService.ObterXmlCartaCorrecaoAsync(chaveAcesso, _usuarioIdentity);
		}

		/// <summary>
		/// Needs only Consulta. The search receives just the PesquisaDto, without the user
		/// identity, and returns a paged result.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.CartasCorrecoes, Direito = DirectEnumDto.Consulta)]
		public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
		{
			return await _cartaCorrecaoAppService.Pesquisar(pesquisaDto);
		}
	}
}
