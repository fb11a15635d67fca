/*
 * Exposes OrcamentoIndustria operations over WCF: add, update, approve, add a status entry, search
 * and fetch. Each forwards to the application service together with the injected IUsuarioIdentity.
 * The required right varies: Adicionar for adding, Editar for updating, approving and status
 * entries, and Visualizar for searching. ObterDtoAsync, AtualizarDtoAsync and ObterOrcamento carry
 * no Permissao demand of their own.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class OrcamentoIndustriaModuleService : IOrcamentoIndustriaModuleService
	{
		private readonly IUsuarioIdentity _usuarioIdentity;
		private readonly IOrcamentoIndustriaAppService _orcamentoIndustriaAppService;

		public OrcamentoIndustriaModuleService(IUsuarioIdentity usuarioIdentity, IOrcamentoIndustriaAppService orcamentoIndustriaAppService)
		{
			_usuarioIdentity = usuarioIdentity;
			_orcamentoIndustriaAppService = orcamentoIndustriaAppService;
		}

		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.IndustriaOrcamentosPesquisarAtualizarCadastrarAlterarObraOpcao, Direito = (int)EDireito.Editar)]
		public async Task<OrcamentoIndustriaDto> AtualizarAsync(OrcamentoIndustriaDto dto)
		{
			return await _orcamentoIndustriaAppService.Atualizar(dto, _usuarioIdentity);
		}

		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.IndustriaOrcamentosPesquisarAtualizarCadastrarAlterarObraOpcao, Direito = (int)EDireito.Adicionar)]
		public async Task<OrcamentoIndustriaDto> AdicionarAsync(OrcamentoIndustriaDto dto)
		{
			return await _orcamentoIndustriaAppService.Adicionar(dto, _usuarioIdentity);
		}

		/// <summary>
		/// Only the identity is passed, so what comes back is chosen by ObterDto from that object.
		/// </summary>
		public async Task<OrcamentoIndustriaDto> ObterDtoAsync()
		{
			return await _orcamentoIndustriaAppService.ObterDto(_usuarioIdentity);
		}

		/// <summary>
		/// AtualizarDto takes the identity first, while every other call here takes the DTO first.
		/// </summary>
		public async Task<OrcamentoIndustriaDto> AtualizarDtoAsync(OrcamentoIndustriaDto dto)
		{
			return await _orcamentoIndustriaAppService.AtualizarDto(_usuarioIdentity, dto);
		}

		/// <summary>
		/// Records the status through AdicionarHistorico and returns the whole
		/// OrcamentoIndustriaDto that call yields, not the history entry.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.IndustriaOrcamentosPesquisarAtualizarCadastrarAlterarObraOpcao, Direito = (int)EDireito.Editar)]
		public async Task<OrcamentoIndustriaDto> AdicionarSituacaoAsync(HistoricoOrcamentoIndustriaDto historico)
		{
			return await _orcamentoIndustriaAppService.AdicionarHistorico(historico, _usuarioIdentity);
		}

		/// <summary>
		/// The criteria arrive as one PesquisaDto rather than as separate text, page and size
		/// arguments.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.IndustriaOrcamentosPesquisarAtualizarCadastrarAlterarObraOpcao, Direito = (int)EDireito.Visualizar)]
		public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa)
		{
			return await _orcamentoIndustriaAppService.Pesquisar(pesquisa, _usuarioIdentity);
		}

		[Permissao(SecurityAction.Demand, Modulo = (int)EModulos.IndustriaOrcamentosPesquisarAtualizarCadastrarAlterarObraOpcao, Direito = (int)EDireito.Editar)]
		public async Task<OrcamentoIndustriaDto> AprovarAsync(OrcamentoIndustriaDto dto)
		{
			return await _orcamentoIndustriaAppService.Aprovar(dto, _usuarioIdentity);
		}

		public async Task<OrcamentoIndustriaDto> ObterOrcamento(string orcamentoReferencia)
		{
			// ObterOrcamento returns its DTO directly rather than a Task, so StartNew runs it as a
			// thread-pool task and the await frees the request thread until it finishes. Any
			// exception it throws surfaces at the await.
			return await Task.Factory.StartNew(() => _orcamentoIndustriaAppService.ObterOrcamento(orcamentoReferencia, _usuarioIdentity));
		}
	}
}
