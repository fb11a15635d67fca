/*
 * Exposes state-level taxation records over WCF, forwarding each operation to the injected
 * ITributacaoEstadualAppService. Every operation, the searches included, also passes the injected
 * IUsuarioIdentity. Each operation declares its required TributacaoEstadual right through a
 * Permissao attribute. All operations but AplicarPercentualSimplesNacional await the app service
 * call and return its result unchanged.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
	/// <summary>
	/// Per-call instancing gives each request its own service object, so both fields are set once
	/// per call by the constructor.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class TributacaoEstadualModuleService : ITributacaoEstadualModuleService
	{
		private readonly ITributacaoEstadualAppService _tributacaoEstadualAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public TributacaoEstadualModuleService(ITributacaoEstadualAppService tributacaoEstadualAppService, IUsuarioIdentity usuarioIdentity)
		{
			_tributacaoEstadualAppService = tributacaoEstadualAppService;
			_usuarioIdentity = usuarioIdentity;
		}

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TributacaoEstadual, Direito = (int)Direitos.Incluir)]
        public async Task<TributacaoEstadualDto> AdicionarAsync(TributacaoEstadualDto tributacaoEstadualDto)
			=> await _tributacaoEstadualAppService.Adicionar(tributacaoEstadualDto, _usuarioIdentity);

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TributacaoEstadual, Direito = (int)Direitos.Alterar)]
        public async Task<TributacaoEstadualDto> AtualizarAsync(TributacaoEstadualDto tributacaoEstadualDto)
			=> await _tributacaoEstadualAppService.Atualizar(tributacaoEstadualDto, _usuarioIdentity);

        /// <summary>
        /// The identity is passed first, ahead of the search text and paging arguments. Those
        /// arguments are forwarded unchecked.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TributacaoEstadual, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
			=> await _tributacaoEstadualAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TributacaoEstadual, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
			=> await _tributacaoEstadualAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);

        /// <summary>
        /// Fetching a DTO, with the identity as its only argument, is tagged with the Incluir
        /// right, the same right as AdicionarAsync.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TributacaoEstadual, Direito = (int)Direitos.Incluir)]
        public async Task<TributacaoEstadualDto> ObterDtoAsync()
            => await _tributacaoEstadualAppService.ObterDto(_usuarioIdentity);

		/// <summary>
		/// Passes the identity before the DTO, the reverse of the argument order used by
		/// AtualizarAsync and AdicionarAsync.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TributacaoEstadual, Direito = (int)Direitos.Alterar)]
		public async Task<TributacaoEstadualDto> AtualizarDtoAsync(TributacaoEstadualDto dto)
			=> await _tributacaoEstadualAppService.AtualizarDto(_usuarioIdentity, dto);

		/// <summary>
		/// Synchronous and void, so the caller gets no result back and nothing here awaits the app
		/// service call. The UF, the percentage and the reference are passed through without
		/// checks.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TributacaoEstadual, Direito = (int)Direitos.Alterar)]
		public void AplicarPercentualSimplesNacional(string uf, decimal percentualSimplesNacional, string tributacaoEstadualReferencia)
			 => _tributacaoEstadualAppService.AplicarPercentualSimplesNacional(uf, percentualSimplesNacional, tributacaoEstadualReferencia, _usuarioIdentity);
	}
}
