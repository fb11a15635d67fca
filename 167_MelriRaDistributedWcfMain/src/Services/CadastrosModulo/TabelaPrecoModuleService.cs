/*
 * Exposes price-table operations as a WCF service by forwarding each call to the injected
 * ITabelaPrecoAppService and awaiting its result, which is returned unchanged. Every public
 * operation carries a Permissao attribute that names the TabelaPreco module and one right, and
 * does no validation of its own. Create, update and the two item searches also hand the injected
 * IUsuarioIdentity to the app service. The active and inactive searches and the reference-based
 * lookups do not.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
	/// <summary>
	/// WCF builds a new instance for each call, so the constructor sets the two readonly fields
	/// once per request and the service object keeps no state between calls.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class TabelaPrecoModuleService : ITabelaPrecoModuleService
	{
		private readonly ITabelaPrecoAppService _tabelaPrecoAppService;
		/// <summary>
		/// Identity of the calling user, passed as an argument to the app service methods that
		/// accept it; this class never reads it itself.
		/// </summary>
		private readonly IUsuarioIdentity _usuarioIdentity;

		public TabelaPrecoModuleService(ITabelaPrecoAppService tabelaPrecoAppService, IUsuarioIdentity usuarioIdentity)
		{
			_tabelaPrecoAppService = tabelaPrecoAppService;
			_usuarioIdentity = usuarioIdentity;
		}

        /// <summary>
        /// Update is tagged with the Alterar right, while AdicionarAsync is tagged with Incluir.
        /// Any exception from the app service leaves through the await.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Alterar)]
		public async Task<TabelaPrecoDto> AtualizarAsync(TabelaPrecoDto tabelaPrecoDto)
			=> await _tabelaPrecoAppService.Atualizar(tabelaPrecoDto, _usuarioIdentity);

        /// <summary>
        /// Search text, page number and page size are passed on exactly as received, so this layer
        /// applies no range check to pagina or tamanho.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
			=> await _tabelaPrecoAppService.PesquisarAtivos(informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Incluir)]
        public async Task<TabelaPrecoDto> AdicionarAsync(TabelaPrecoDto tabelaPrecoDto)
			=> await _tabelaPrecoAppService.Adicionar(tabelaPrecoDto, _usuarioIdentity);

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
			=> await _tabelaPrecoAppService.PesquisarInativos(informacao, pagina, tamanho);

        /// <summary>
        /// Tagged with Alterar rather than Pesquisar, unlike the other searches here. It is the
        /// only paged search in this class that also passes the caller's identity, placed before
        /// the search text and paging arguments.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Alterar)]
        public async Task<PaginaEntityDto> PesquisarItensTabelaPreco(TabelaPrecoDto tabelaPrecoDto, string informacao, short pagina, short tamanho)
			=> await _tabelaPrecoAppService.PesquisarItensTabelaPreco(tabelaPrecoDto, _usuarioIdentity, informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Pesquisar)]
        public async Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> PesquisarItensSelecionadosTabelaPreco(FiltroTabelaPrecoDto filtroTabelaPrecoDto)
			=> await _tabelaPrecoAppService.PesquisarItensSelecionadosTabelaPreco(filtroTabelaPrecoDto, _usuarioIdentity);

        /// <summary>
        /// Takes only a reference string and no caller identity. Its result is a plain sequence
        /// rather than a PaginaEntityDto page.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Pesquisar)]
        public async Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> ObterItensSelecionadosTabelaPreco(string tabelaPrecoReferencia)
			=> await _tabelaPrecoAppService.ObterItensSelecionadosTabelaPreco(tabelaPrecoReferencia);

        /// <summary>
        /// Recalculation is tagged with the same Pesquisar right as the read-only lookups, and it
        /// forwards only the reference.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Pesquisar)]
        public async Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> RecalcularItensSelecionadosTabelaPreco(string tabelaPrecoReferencia)
			=> await _tabelaPrecoAppService.RecalcularItensSelecionadosTabelaPreco(tabelaPrecoReferencia);

        /// <summary>
        /// Looks up by reference without the caller's identity, and returns whatever DTO the app
        /// service yields.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)Modulo.TabelaPreco, Direito = (int)Direitos.Pesquisar)]
        public async Task<TabelaPrecoDto> ObterAtivaPorReferencia(string referencia)
			=> await _tabelaPrecoAppService.ObterAtivaPorReferencia(referencia);
	}
}
