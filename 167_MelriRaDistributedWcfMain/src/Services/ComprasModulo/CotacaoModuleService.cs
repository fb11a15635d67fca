/*
 * Exposes the quotation module over WCF. Each operation forwards to ICotacaoAppService and returns
 * the awaited result unchanged. Most calls also pass the injected IUsuarioIdentity, at a position
 * that varies from method to method, so this layer mostly reorders arguments. Read and search
 * operations carry a Permissao attribute; add, update, flow, response, invitation and apuração
 * operations carry none. Exceptions are not caught here and leave each method as they are.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.ComprasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.ComprasModulo
{
    /// <summary>
    /// With PerCall every request gets a fresh instance, so the two readonly fields are never
    /// shared between requests through this class. Multiple lets WCF dispatch concurrently.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class CotacaoModuleService : ICotacaoModuleService
    {
        /// <summary>
        /// Target of every operation; this class adds no logic beyond the call itself.
        /// </summary>
        private readonly ICotacaoAppService _cotacaoAppService;
        /// <summary>
        /// Passed to most application calls. ObterPorReferenciaAsync, ObterPorTokenAsync,
        /// ObterCodigosFornecedorAsync and RegistrarRespostaPorTokenAsync do not pass it.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Stores both dependencies without checking them; a null argument shows up only when an
        /// operation uses it.
        /// </summary>
        public CotacaoModuleService(
            ICotacaoAppService cotacaoAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _cotacaoAppService = cotacaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #region CRUD

        /// <summary>
        /// Add and update have no Permissao attribute here, unlike the read operations below.
        /// </summary>
        public async Task<CotacaoDto> AdicionarAsync(CotacaoDto cotacaoDto)
        {
            return await _cotacaoAppService.AdicionarAsync(cotacaoDto, _usuarioIdentity);
        }

        public async Task<CotacaoDto> AtualizarAsync(CotacaoDto cotacaoDto)
        {
            return await _cotacaoAppService.AtualizarAsync(cotacaoDto, _usuarioIdentity);
        }

        /// <summary>
        /// Demands Modulo 183 with Direito 1, the same pair used on every read and search in this
        /// class.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 183, Direito = 1)]
        public async Task<CotacaoDto> ObterPorReferenciaAsync(string referencia)
        {
            return await _cotacaoAppService.ObterPorReferenciaAsync(referencia);
        }

        /// <summary>
        /// The token lookup is permission-guarded, while RegistrarRespostaPorTokenAsync, which also
        /// uses a token, is not.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 183, Direito = 1)]
        public async Task<CotacaoDto> ObterPorTokenAsync(string token)
        {
            return await _cotacaoAppService.ObterPorTokenAsync(token);
        }

        /// <summary>
        /// The identity is inserted between informacao and the paging values on the way to the
        /// application service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 183, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _cotacaoAppService.PesquisarAtivosAsync(informacao, _usuarioIdentity, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 183, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _cotacaoAppService.PesquisarInativosAsync(informacao, _usuarioIdentity, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 183, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarPorSituacaoAsync(string informacao, int codigoSituacao, short pagina, short tamanho)
        {
            // codigoSituacao passes through as a raw int, followed by the identity and then the
            // paging values.
            return await _cotacaoAppService.PesquisarPorSituacaoAsync(informacao, codigoSituacao, _usuarioIdentity, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 183, Direito = 1)]
        public async Task<IEnumerable<CodigoFornecedorCotacaoDto>> ObterCodigosFornecedorAsync(string referencia)
        {
            return await _cotacaoAppService.ObterCodigosFornecedorAsync(referencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 183, Direito = 1)]
        public async Task<IEnumerable<CotacaoDto>> ObterPorPeriodoAsync(DateTime dataInicial, DateTime dataFinal)
        {
            // The identity is appended after both dates.
            return await _cotacaoAppService.ObterPorPeriodoAsync(dataInicial, dataFinal, _usuarioIdentity);
        }

        #endregion

        #region Operations

        public async Task<CotacaoDto> AbrirAsync(string referencia, string observacao)
        {
            // The contract order (referencia, observacao) becomes (referencia, identity,
            // observacao) here.
            return await _cotacaoAppService.AbrirAsync(referencia, _usuarioIdentity, observacao);
        }

        public async Task<CotacaoDto> ReabrirAsync(string referencia, string observacao)
        {
            return await _cotacaoAppService.ReabrirAsync(referencia, _usuarioIdentity, observacao);
        }

        public async Task<CotacaoDto> CancelarAsync(string referencia, string observacao)
        {
            return await _cotacaoAppService.CancelarAsync(referencia, _usuarioIdentity, observacao);
        }

        public async Task<CotacaoDto> FecharAsync(string referencia, IEnumerable<PedidoCompraGeradoDto> pedidosGerados, string observacao)
        {
            // The identity goes second, ahead of pedidosGerados and observacao.
            return await _cotacaoAppService.FecharAsync(referencia, _usuarioIdentity, pedidosGerados, observacao);
        }

        public async Task<CotacaoDto> RegistrarPedidosGeradosAsync(string referencia, IEnumerable<PedidoCompraGeradoDto> pedidosGerados, string observacao)
        {
            // Same argument layout as FecharAsync; only the application method differs.
            return await _cotacaoAppService.RegistrarPedidosGeradosAsync(referencia, _usuarioIdentity, pedidosGerados, observacao);
        }

        #endregion

        #region Itens e Grade

        public async Task<CotacaoDto> VincularProdutoItemAsync(
            string referencia,
            string itemReferencia,
            string produtoServicoEmpresaReferencia,
            string codigoInterno,
            string codigoBarras,
            string unidadeMedida,
            string marca,
            IEnumerable<GradeItemCotacaoDto> grades)
        {
            // All eight contract arguments keep their order, and the identity is appended last.
            return await _cotacaoAppService.VincularProdutoItemAsync(
                referencia,
                itemReferencia,
                produtoServicoEmpresaReferencia,
                codigoInterno,
                codigoBarras,
                unidadeMedida,
                marca,
                grades,
                _usuarioIdentity);
        }

        #endregion

        #region Respostas

        public async Task<CotacaoDto> RegistrarRespostaAsync(string referencia, string participanteReferencia, RespostaCotacaoDto respostaDto)
        {
            // The identity goes last, after the response DTO.
            return await _cotacaoAppService.RegistrarRespostaAsync(referencia, participanteReferencia, respostaDto, _usuarioIdentity);
        }

        public async Task<CotacaoDto> RegistrarRespostaPorTokenAsync(string token, RespostaCotacaoDto respostaDto)
        {
            // No identity is forwarded, so the token is the only caller context the application
            // service receives.
            return await _cotacaoAppService.RegistrarRespostaPorTokenAsync(token, respostaDto);
        }

        #endregion

        #region Envio de Convites

        public async Task<CotacaoDto> RegistrarEnvioAsync(string referencia, IEnumerable<string> participantesReferencia)
        {
            // The list of participant references passes through unchanged, followed by the
            // identity.
            return await _cotacaoAppService.RegistrarEnvioAsync(referencia, participantesReferencia, _usuarioIdentity);
        }

        #endregion

        #region Apuração

        public async Task<IEnumerable<ApuracaoItemDto>> SimularApuracaoAsync(string referencia)
        {
            // The simulated items are returned straight to the caller and are not kept by this
            // class.
            return await _cotacaoAppService.SimularApuracaoAsync(referencia, _usuarioIdentity);
        }

        public async Task<CotacaoDto> ApurarAsync(string referencia, IEnumerable<ApuracaoItemDto> apuracoesDto, string observacao)
        {
            // The identity is placed between the apuração list and observacao.
            return await _cotacaoAppService.ApurarAsync(referencia, apuracoesDto, _usuarioIdentity, observacao);
        }

        #endregion
    }
}
