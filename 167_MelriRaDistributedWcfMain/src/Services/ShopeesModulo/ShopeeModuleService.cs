/*
 * Per-call WCF endpoint that forwards work to the application service: generating a movement from
 * an order, keeping categories, storing the token, and looking up invoice XML and movements. Most
 * operations are scoped to the caller's company through the injected identity. All except
 * ObterToken carry a Permissao demand, and the class is marked Protected.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.ShopeesModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.ShopeesModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;

namespace MelriRa.Distributed.Wcf.Main.Services.ShopeesModulo
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class ShopeeModuleService : IShopeeModuleService
	{
		private readonly IUsuarioIdentity _usuarioIdentity;
		private readonly IShopeeAppService _appService;

		public ShopeeModuleService(IUsuarioIdentity usuarioIdentity, IShopeeAppService appService)
		{
			_usuarioIdentity = usuarioIdentity;
			_appService = appService;
		}

		/// <summary>
		/// The only operation that demands the EmissaoRapidaShopee module with the Gravacao right.
		/// It passes the company id and user name from the identity, and gerarNfe is false when
		/// omitted.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.EmissaoRapidaShopee, Direito = DirectEnumDto.Gravacao)]
		public async Task<MovimentacaoDto> GerarMovimentacao(Order order, PlanoContaDto planoConta, CentroCustoDto centroCusto, bool gerarNfe = false)
		{
			return await _appService.GerarMovimentacao(order, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, planoConta, centroCusto, gerarNfe);
		}

		/// <summary>
		/// Writes categories but demands only the ConfiguracoesShopee Consulta right, the same as
		/// the read operations.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.ConfiguracoesShopee, Direito = DirectEnumDto.Consulta)]
		public async Task AtualizarCategorias(IEnumerable<CategoryDto> dto)
		{
			await _appService.AtualizarCategorias(dto, _usuarioIdentity.IdEmpresa);
		}

		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.ConfiguracoesShopee, Direito = DirectEnumDto.Consulta)]
		public async Task<IEnumerable<CategoryDto>> ObterCategorias()
		{
			return await _appService.ObterCategorias(_usuarioIdentity.IdEmpresa);
		}

		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.ConfiguracoesShopee, Direito = DirectEnumDto.Consulta)]
		public async Task<TokenDto> SalvarToken(TokenDto dto)
		{
			return await _appService.SalvarToken(dto, _usuarioIdentity.IdEmpresa);
		}

		/// <summary>
		/// Has no Permissao demand, so any caller reaching the endpoint gets the token for its own
		/// company.
		/// </summary>
		public TokenDto ObterToken()
		{
			return _appService.ObterToken(_usuarioIdentity.IdEmpresa);
		}

		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.ConfiguracoesShopee, Direito = DirectEnumDto.Consulta)]
		public void ExcluirToken()
		{
			_appService.ExcluirToken(_usuarioIdentity.IdEmpresa);
		}

		/// <summary>
		/// This lookup and ObterMovimentacao pass only the order id, without the company from the
		/// identity.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.ConfiguracoesShopee, Direito = DirectEnumDto.Consulta)]
		public async Task<string> ObterXmlNfe(string pedidoId)
		{
			return await _appService.ObterXmlNfe(pedidoId);
		}

		[Permissao(SecurityAction.Demand, Modulo = ModuleEnumDto.ConfiguracoesShopee, Direito = DirectEnumDto.Consulta)]
		public async Task<Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao> ObterMovimentacao(string pedidoId)
		{
			// Returns the domain Movimentacao aggregate itself rather than a DTO.
			return await _appService.ObterMovimentacao(pedidoId);
		}
	}
}
