/*
 * Exposes the Bico operations as a WCF service where every method is a one-line pass-through to
 * IBicoAppService. Each call adds the caller's IUsuarioIdentity, or only its IdEmpresa. Each
 * method's Permissao attribute pairs a Modulo number with a right: 69 for the search, update, add
 * and batch-save methods, and 51 for the price and list lookups.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// With PerCall, WCF builds a fresh instance with freshly injected dependencies for each
    /// request, so this object and its two fields are not shared between concurrent calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class BicoModuleService : IBicoModuleService
    {
        private readonly IBicoAppService _bicoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public BicoModuleService(
            IBicoAppService bicoAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _usuarioIdentity = usuarioIdentity;

            _bicoAppService = bicoAppService;
        }

        #region Services Hibrido

        /// <summary>
        /// The paging values arrive as short and are passed on unchanged. The identity goes first
        /// here but last in Atualizar and Adicionar, so keep each app-service argument order when
        /// editing.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 69, Direito = (int)Permissao.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(
                    string informacao,
                    short pagina,
                    short tamanho)
        {
            return await _bicoAppService.PesquisarAtivos(
                _usuarioIdentity,
                informacao,
                pagina,
                tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 69, Direito = (int)Permissao.Alterar)]
        public async Task<BicoDto> AtualizarAsync(
            BicoDto dto)
        {
            return await _bicoAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 69, Direito = (int)Permissao.Consultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(
                    string informacao,
                    short pagina,
                    short tamanho)
        {
            return await _bicoAppService.PesquisarInativos(
                _usuarioIdentity,
                informacao,
                pagina,
                tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 69, Direito = (int)Permissao.Inserir)]
        public async Task<BicoDto> AdicionarAsync(
            BicoDto dto)
        {
            return await _bicoAppService.Adicionar(dto, _usuarioIdentity);
        }

        #endregion Services Hibrido

        /// <summary>
        /// This method is synchronous, unlike the search and save methods, and demands module 51
        /// rather than 69. Each pair is a string key with a decimal price, built entirely by the
        /// app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 51, Direito = (int)Permissao.Consultar)]
        public IEnumerable<KeyValuePair<string, decimal>> ObterPrecosBicos()
        {
            return _bicoAppService.ObterPrecosBicos(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 51, Direito = (int)Permissao.Consultar)]
        public IEnumerable<BicoDto> ObterBicos(IEnumerable<int> bicosNoSoftware)
        {
            // Only the company id is passed, not the whole identity, and bicosNoSoftware goes
            // through unchanged.
            return _bicoAppService.ObterBicos(bicosNoSoftware, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = 51, Direito = (int)Permissao.Consultar)]
        public IEnumerable<BicoDto> ObterTodosBicos()
        {
            return _bicoAppService.ObterTodosBicos(_usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Saves a batch under the same Alterar right of module 69 that AtualizarAsync demands for
        /// a single item. Awaiting keeps any app-service failure on the returned task.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 69, Direito = (int)Permissao.Alterar)]
        public async Task SalvarAlteracaoBico(IEnumerable<BicoDto> bicos)
        {
            await _bicoAppService.SalvarAlteracaoBico(bicos, _usuarioIdentity);
        }
    }
}
