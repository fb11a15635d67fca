/*
 * Combines the generic CRUD and hybrid contracts for CotacaoDto with quotation-specific
 * asynchronous operations. Most of these operations identify the quotation by a reference string;
 * the period query and the token-based response are the exceptions. CotacaoModuleService
 * implements the interface by forwarding each call to the application service and adding the
 * current user identity to most of them. Most write operations return the resulting CotacaoDto, so
 * the caller gets the quotation's new state from the same call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.ComprasModulo
{
    /// <summary>
    /// Contrato WCF do módulo de Cotação de Compras.
    /// Expõe operações CRUD, gestão de fluxo (abrir/fechar/cancelar), envio de convites, respostas
    /// e apuração com registro de pedidos de compra gerados.
    /// </summary>
    public interface ICotacaoModuleService :
        ICrudService<CotacaoDto>,
        IHybridService<CotacaoDto>
    {
        // ==========================================================================
        // CONSULTAS ESPECÍFICAS
        // ==========================================================================
        Task<IEnumerable<CodigoFornecedorCotacaoDto>> ObterCodigosFornecedorAsync(string referencia);
        /// <summary>
        /// The implementation forwards both dates unchanged, together with the caller's identity.
        /// </summary>
        Task<IEnumerable<CotacaoDto>> ObterPorPeriodoAsync(DateTime dataInicial, DateTime dataFinal);

        // ==========================================================================
        // OPERAÇÕES DE FLUXO
        // ==========================================================================
        Task<CotacaoDto> AbrirAsync(string referencia, string observacao);
        /// <summary>
        /// Each flow operation takes a reference and a free-text observacao; the implementation
        /// inserts the user identity between them when it calls the application service.
        /// </summary>
        Task<CotacaoDto> ReabrirAsync(string referencia, string observacao);
        Task<CotacaoDto> CancelarAsync(string referencia, string observacao);
        /// <summary>
        /// FecharAsync and RegistrarPedidosGeradosAsync take the same parameters, and both carry
        /// the generated purchase orders. The application service decides how the two differ.
        /// </summary>
        Task<CotacaoDto> FecharAsync(string referencia, IEnumerable<PedidoCompraGeradoDto> pedidosGerados, string observacao);
        Task<CotacaoDto> RegistrarPedidosGeradosAsync(string referencia, IEnumerable<PedidoCompraGeradoDto> pedidosGerados, string observacao);

        // ==========================================================================
        // VÍNCULO DE ITEM
        // ==========================================================================
        Task<CotacaoDto> VincularProdutoItemAsync(
            string referencia,
            string itemReferencia,
            string produtoServicoEmpresaReferencia,
            string codigoInterno,
            string codigoBarras,
            string unidadeMedida,
            string marca,
            IEnumerable<GradeItemCotacaoDto> grades);

        // ==========================================================================
        // RESPOSTAS
        // ==========================================================================
        Task<CotacaoDto> RegistrarRespostaAsync(string referencia, string participanteReferencia, RespostaCotacaoDto respostaDto);
        /// <summary>
        /// Takes a token instead of a reference and participant. Unlike RegistrarRespostaAsync, its
        /// implementation forwards no user identity.
        /// </summary>
        Task<CotacaoDto> RegistrarRespostaPorTokenAsync(string token, RespostaCotacaoDto respostaDto);

        // ==========================================================================
        // ENVIO DE CONVITES
        // ==========================================================================
        Task<CotacaoDto> RegistrarEnvioAsync(string referencia, IEnumerable<string> participantesReferencia);

        // ==========================================================================
        // APURAÇÃO
        // ==========================================================================
        Task<IEnumerable<ApuracaoItemDto>> SimularApuracaoAsync(string referencia);
        /// <summary>
        /// SimularApuracaoAsync returns ApuracaoItemDto items and ApurarAsync accepts a list of the
        /// same type, so a simulated result can be submitted back.
        /// </summary>
        Task<CotacaoDto> ApurarAsync(string referencia, IEnumerable<ApuracaoItemDto> apuracoesDto, string observacao);
    }
}
