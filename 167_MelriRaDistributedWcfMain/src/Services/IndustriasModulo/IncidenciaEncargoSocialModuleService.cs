/*
 * Exposes the IncidenciaEncargoSocial operations over WCF. Each method awaits the injected
 * application service and returns its result unchanged, so paging, validation and persistence all
 * happen there. Unlike the other services in this folder, it neither receives nor passes on an
 * IUsuarioIdentity.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasEncargoSocial;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
	/// <summary>
	/// PerCall gives every request its own instance, so the readonly field is never shared between
	/// calls and ConcurrencyMode.Multiple adds no shared state to guard.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class IncidenciaEncargoSocialModuleService : IIncidenciaEncargoSocialModuleService
	{
		private readonly IIncidenciaEncargoSocialAppService _incidenciaEncargoSocialAppService;

		public IncidenciaEncargoSocialModuleService(IIncidenciaEncargoSocialAppService incidenciaEncargoSocialAppService)
		{
			_incidenciaEncargoSocialAppService = incidenciaEncargoSocialAppService;
		}

		/// <summary>
		/// The text, page number and page size are forwarded as given. Any range checks, such as a
		/// zero or negative size, belong to PesquisarAtivos.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.CadastrosCadastrarAtualizarIncidenciaEncargoSocial, Direito = (int)EDireito.Visualizar)]
		public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
		{
			return await _incidenciaEncargoSocialAppService.PesquisarAtivos(informacao, pagina, tamanho);
		}

		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.CadastrosCadastrarAtualizarIncidenciaEncargoSocial, Direito = (int)EDireito.Visualizar)]
		public async Task<IncidenciaEncargoSocialDto> AtualizarAsync(IncidenciaEncargoSocialDto dto)
		{
			return await _incidenciaEncargoSocialAppService.Atualizar(dto);
		}

		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.CadastrosCadastrarAtualizarIncidenciaEncargoSocial, Direito = (int)EDireito.Visualizar)]
		public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
		{
			return await _incidenciaEncargoSocialAppService.PesquisarInativos(informacao, pagina, tamanho);
		}

		/// <summary>
		/// All four methods demand the same module and only the Visualizar right, so a caller
		/// allowed to search may also add and update.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.CadastrosCadastrarAtualizarIncidenciaEncargoSocial, Direito = (int)EDireito.Visualizar)]
		public async Task<IncidenciaEncargoSocialDto> AdicionarAsync(IncidenciaEncargoSocialDto dto)
		{
			return await _incidenciaEncargoSocialAppService.Adicionar(dto);
		}
	}
}
