/*
 * Declares the WCF service contract for quotations (CotacaoDto). It covers a paged search by
 * status code, lookups by reference, token or date range, and calls that change a quotation's
 * state or record data against it. Every operation declared here returns a Task and lists
 * ApplicationServiceError as a fault contract, so a client can catch that type as typed fault
 * detail instead of a generic fault. Most of these calls identify the quotation by its string
 * reference and return the resulting CotacaoDto. Several also take a free-text observacao.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.ComprasModulo
{
    /// <summary>
    /// Besides the operations below, the contract inherits the members of ICrudService and
    /// IHybridService, both closed over CotacaoDto.
    /// </summary>
    [ServiceContract()]
    [Protected()]
    public interface ICotacaoModuleService : ICrudService<CotacaoDto>, IHybridService<CotacaoDto>
    {
        /// <summary>
        /// pagina and tamanho are short, so a page number or page size above 32767 cannot be sent.
        /// The result comes back as a single PaginaEntityDto rather than a list.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarPorSituacaoAsync(string informacao, int codigoSituacao,
            short pagina, short tamanho);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CodigoFornecedorCotacaoDto>> ObterCodigosFornecedorAsync(string referencia);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> ObterPorReferenciaAsync(string referencia);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> ObterPorTokenAsync(string token);

        /// <summary>
        /// Both bounds are DateTime values. The contract itself sets no rule on their order or on
        /// whether they are inclusive.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CotacaoDto>> ObterPorPeriodoAsync(DateTime dataInicial, DateTime dataFinal);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> AbrirAsync(string referencia, string observacao);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> ReabrirAsync(string referencia, string observacao);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> CancelarAsync(string referencia, string observacao);

        /// <summary>
        /// FecharAsync and RegistrarPedidosGeradosAsync have the same parameters: the reference,
        /// PedidoCompraGeradoDto entries, and an observation.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> FecharAsync(string referencia, IEnumerable<PedidoCompraGeradoDto> pedidosGerados, string observacao);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> RegistrarPedidosGeradosAsync(string referencia, IEnumerable<PedidoCompraGeradoDto> pedidosGerados, string observacao);

        /// <summary>
        /// The item is addressed by itemReferencia inside the quotation given by referencia. Every
        /// other argument is a plain string except the GradeItemCotacaoDto list.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> VincularProdutoItemAsync(string referencia, string itemReferencia,
            string produtoServicoEmpresaReferencia, string codigoInterno,
            string codigoBarras, string unidadeMedida, string marca, IEnumerable<GradeItemCotacaoDto> grades);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> RegistrarRespostaAsync(string referencia,
            string participanteReferencia, RespostaCotacaoDto respostaDto);

        /// <summary>
        /// Takes a token where RegistrarRespostaAsync needs both a quotation reference and a
        /// participant reference.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> RegistrarRespostaPorTokenAsync(string token, RespostaCotacaoDto respostaDto);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> RegistrarEnvioAsync(string referencia, IEnumerable<string> participantesReferencia);

        /// <summary>
        /// Returns ApuracaoItemDto entries, the same type ApurarAsync accepts as apuracoesDto, so a
        /// simulated result can be passed straight back to it.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ApuracaoItemDto>> SimularApuracaoAsync(string referencia);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CotacaoDto> ApurarAsync(string referencia, IEnumerable<ApuracaoItemDto> apuracoesDto, string observacao);
    }
}
