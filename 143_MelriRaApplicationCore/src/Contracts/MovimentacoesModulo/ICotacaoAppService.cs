/*
 * Declares the purchase-quotation contract as a standalone interface with no inherited base
 * contracts. Every operation, including CRUD, is therefore listed here, and all of them return a
 * Task. Many operations identify a CotacaoDto by a referencia string and return the resulting
 * CotacaoDto. The two token-based members take a token instead and need no IUsuarioIdentity. The
 * lifecycle operations Abrir, Reabrir, Cancelar and Fechar share an optional observacao parameter
 * that defaults to null.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    /// <summary>
    /// Contrato de serviço de aplicação para o módulo Cotação de Compras (RFQ).
    /// </summary>
    public interface ICotacaoAppService
    {
        // === CRUD de Cotação ===
        Task<CotacaoDto> AdicionarAsync(CotacaoDto cotacaoDto,
            IUsuarioIdentity usuarioIdentity);

        Task<CotacaoDto> AtualizarAsync(CotacaoDto cotacaoDto,
            IUsuarioIdentity usuarioIdentity);

        Task<CotacaoDto> ObterPorReferenciaAsync(string referencia);

        Task<CotacaoDto> ObterPorTokenAsync(string token);

        /// <summary>
        /// The paged searches default to page 1 with 30 items per page, and both values are short.
        /// </summary>
        Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao,
            IUsuarioIdentity usuarioIdentity, short pagina = 1, short tamanho = 30);

        Task<PaginaEntityDto> PesquisarInativosAsync(string informacao,
            IUsuarioIdentity usuarioIdentity, short pagina = 1, short tamanho = 30);

        Task<PaginaEntityDto> PesquisarPorSituacaoAsync(string informacao, int codigoSituacao,
            IUsuarioIdentity usuarioIdentity, short pagina = 1, short tamanho = 30);

        Task<IEnumerable<CodigoFornecedorCotacaoDto>> ObterCodigosFornecedorAsync(string referencia);

        Task<IEnumerable<CotacaoDto>> ObterPorPeriodoAsync(
            DateTime dataInicial, DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity);

        Task<CotacaoDto> AbrirAsync(string referencia,
            IUsuarioIdentity usuarioIdentity, string observacao = null);

        Task<CotacaoDto> ReabrirAsync(string referencia,
            IUsuarioIdentity usuarioIdentity, string observacao = null);

        Task<CotacaoDto> CancelarAsync(string referencia,
            IUsuarioIdentity usuarioIdentity, string observacao = null);

        /// <summary>
        /// pedidosGerados is optional here and defaults to null, whereas
        /// RegistrarPedidosGeradosAsync requires it.
        /// </summary>
        Task<CotacaoDto> FecharAsync(string referencia,
            IUsuarioIdentity usuarioIdentity,
            IEnumerable<PedidoCompraGeradoDto> pedidosGerados = null,
            string observacao = null);

        Task<CotacaoDto> RegistrarPedidosGeradosAsync(string referencia,
            IUsuarioIdentity usuarioIdentity,
            IEnumerable<PedidoCompraGeradoDto> pedidosGerados,
            string observacao = null);

        /// <summary>
        /// Every product detail for a single itemReferencia (codes, unit, brand and
        /// GradeItemCotacaoDto grades) is passed as a separate argument.
        /// </summary>
        Task<CotacaoDto> VincularProdutoItemAsync(string referencia,
            string itemReferencia, string produtoServicoEmpresaReferencia,
            string codigoInterno, string codigoBarras, string unidadeMedida,
            string marca, IEnumerable<GradeItemCotacaoDto> grades,
            IUsuarioIdentity usuarioIdentity);

        Task<CotacaoDto> RegistrarRespostaAsync(string referencia,
            string participanteReferencia, RespostaCotacaoDto respostaDto,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Unlike RegistrarRespostaAsync, this variant takes neither a participanteReferencia nor
        /// an IUsuarioIdentity; the token is the only identifier.
        /// </summary>
        Task<CotacaoDto> RegistrarRespostaPorTokenAsync(string token, RespostaCotacaoDto respostaDto);

        Task<CotacaoDto> RegistrarEnvioAsync(string referencia,
            IEnumerable<string> participantesReferencia,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns ApuracaoItemDto entries without touching the CotacaoDto result type. ApurarAsync
        /// accepts the same DTO type, so simulated items can be passed straight into it.
        /// </summary>
        Task<IEnumerable<ApuracaoItemDto>> SimularApuracaoAsync(
            string referencia, IUsuarioIdentity usuarioIdentity);

        Task<CotacaoDto> ApurarAsync(string referencia,
            IEnumerable<ApuracaoItemDto> apuracoesDto,
            IUsuarioIdentity usuarioIdentity, string observacao = null);
    }
}
