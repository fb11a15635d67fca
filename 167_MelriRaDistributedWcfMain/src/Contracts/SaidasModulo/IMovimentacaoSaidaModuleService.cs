/*
 * WCF service contract for outgoing movimentacoes. One endpoint exposes the inherited movement,
 * reference-based add and update and advanced search operations, plus DAV and DAV/OS saving and
 * generation, kit item creation, payment merging, partial import, stock checks, printing, XML
 * retrieval and searches for NotaFiscalEletronica, NotaFiscalConsumidorEletronica, CupomFiscal,
 * CupomFiscalEletronico and RegistroVenda documents. Each operation declares
 * ApplicationServiceError as its fault. Several operations come in pairs: one returns a DTO, and a
 * later call accepts that same DTO type back after the client edits it.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    /// <summary>
    /// WCF requires operation names to be unique across this contract and the interfaces it
    /// extends. An overload added here therefore needs its own OperationContract Name.
    /// </summary>
    [ServiceContract]
    [NoProtected]
    public interface IMovimentacaoSaidaModuleService : IMovimentacaoService<MovimentacaoBaseDto>, IReferenciaAdicionarService<MovimentacaoBaseDto>,
         IReferenciaAtualizarService<MovimentacaoBaseDto>, IPesquisaAvancadaService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<QuantidadeNecessariaDto>> VerificarQuantidades(string movimentacaoReferencia);

        /// <summary>
        /// Danfe printing and, below, the cancellation XML are looked up by idSequencial, not by
        /// the movimentacaoReferencia used elsewhere in this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImpressaoDFeDto> ObterDanfeParaImpressaoAsync(string idSequencial);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ObterXmlNFeCancelamentoAsync(string idSequencial);

        /// <summary>
        /// Takes a history entry and a StatusDocumentoAuxiliarOrdemServicoDto together and returns
        /// the resulting MovimentacaoBaseDto, unlike the history-only operation that returns
        /// nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoBaseDto> AdicionarHistoricoEStatusAsync(HistoricoDto historicoDto, StatusDocumentoAuxiliarOrdemServicoDto status);

        /// <summary>
        /// Returns the built kit items, not an updated movimentacao. WCF sends movimentacaoDto by
        /// value, so any change the service makes to it never reaches the client, and adding the
        /// items is left to the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemDto>> CriarItensKitMovimentacao(MovimentacaoDto movimentacaoDto, string kitReferencia, decimal quantidade, OperacaoFiscalDto operacaoFiscalDto,
            bool podeImportarServico, PercentualDto percentual, TributacaoFederalDto tributacaoFederal, PessoaDto vendedor, PessoaDto tecnico, PercentualReformaTributariaDto percentualReformaTributaria);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ResumoMovimentacaoDto>> PesquisarDocumentoAuxiliarVendaPorSituacaoAguardando(string informacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> PesquisarNotaFiscalConsumidorEletronica(string informacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> PesquisarNotaFiscalEletronica(string informacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> PesquisarCupomFiscalEletronico(string informacao);

        /// <summary>
        /// Returns void but is request-reply, so the caller blocks until the update finishes and
        /// receives any fault. coo is sent as an int, while the other ECF identifiers are strings.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarDavImpressoEcf(string numeroFabricacao, string mfAdicional, string marcaEcf, string modeloEcf, int coo, string movimentacaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> ObterMovimentacoesConferenciaEstoque(IEnumerable<System.Tuple<string, EstoqueDto>> produtos, string cfopReferencia, TipoPrecoTransferencia tipoPrecoTransferencia, string departamentoVendaReferencia, TipoMovimentacao tipoMovimentacao);

        /// <summary>
        /// MesclarPagamentos below accepts the same MesclarPagamentosDto type returned here. A
        /// client can fetch by davOsReferencia, adjust the object, then submit it and receive the
        /// merged MovimentacaoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MesclarPagamentosDto> ObterMesclarPagamentos(string davOsReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> MesclarPagamentos(MesclarPagamentosDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ObterCupomFiscalEletronicoChaveAcessoJson(string chaveAcesso);

        /// <summary>
        /// Synchronous: returns the text directly rather than a Task.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        string ObterXmlTextoSatImpressao(string id);

        /// <summary>
        /// The DTOs returned here are the input to SalvarMovimentacoesImportacaoParcial and
        /// ReiniciarQuantidadeImportacaoParcial, so the three calls share one
        /// MovimentacaoImportacaoParcialDto shape.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoImportacaoParcialDto>> ObterMovimentacoesImportacaoParcial(IEnumerable<string> movimentacoesReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> SalvarMovimentacoesImportacaoParcial(MovimentacaoDto dto, IEnumerable<MovimentacaoImportacaoParcialDto> movimentacoesImportacaoParcial);

        /// <summary>
        /// Returns the long for the given TipoSequenciaMovimentacao synchronously, unlike most
        /// operations here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        long ObterNumero(TipoSequenciaMovimentacao tipo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoImportacaoParcialDto>> ReiniciarQuantidadeImportacaoParcial(List<MovimentacaoImportacaoParcialDto> movimentacoesImportacaoParcial);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> PesquisarRegistroVenda(string informacao);

        /// <summary>
        /// SalvarDav and SalvarDavOrdemServico take the same MovimentacaoDto and return
        /// InformacaoMovimentacaoDto rather than the saved movimentacao itself.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<InformacaoMovimentacaoDto> SalvarDav(MovimentacaoDto movimentacaoDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<InformacaoMovimentacaoDto> SalvarDavOrdemServico(MovimentacaoDto movimentacaoDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailMovimentacaoDto> ObterConfiguracaoEmailAsync(string idMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> PesquisarCupomFiscal(string informacao);

        /// <summary>
        /// origem and situacao travel as plain int values. The contract limits neither their range
        /// nor their meaning, so the caller must send the numeric codes the service expects.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> ObterPorNumeroOrigem(long numero, int origem);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> ObterMovimentacoesPorOrigemSituacao(int origem, int situacao);

        /// <summary>
        /// With no return value, the only way this validation can report a problem is a fault, such
        /// as the declared ApplicationServiceError.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ValidarQuantidadeEstoque(IEnumerable<string> movimentacoesIds);

        /// <summary>
        /// Despite its Async suffix, the signature returns the configuration DTO directly rather
        /// than a Task.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ConfiguracaoWhatsAppMovimentacaoDto ObterConfiguracaoWhatsAppAsync(string idMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarDavOsDaInternacao(MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto internacaoDto, string departamentoVendaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarDavOsConsultaVacina(IEnumerable<ItemDto> itens, AnimalDto animalDto, string departamentoVendaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarDavOsCreditoPorServico(IEnumerable<ItemDto> itens, ObjetoDto objetoDto, string departamentoVendaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> PesquisarMovimentacaoPorQuantidadeRegistros(int quantidadeRegistros, TipoMovimentacao tipo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task PararNotificacao(string idMovimentacao);

        /// <summary>
        /// Returns MovimentacaoBaseDto. ObterMovimentacoesPreenchidasPorReferencia at the end takes
        /// the same kind of reference list but returns MovimentacaoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoBaseDto>> ObterMovimentacoesPorReferencia(IEnumerable<string> movimentacoesReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarDavOsGestaoContrato(IEnumerable<ItemDto> itens, GestaoContratoDto contratoDto, RecebimentoDto recebimentoDto);

        /// <summary>
        /// The result comes back as a new MovimentacaoDto. Because WCF parameters are copies, the
        /// client must use this return value and not the dto it sent, and likewise for the
        /// Orcamento variant below.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrdemServicoParaDto(MovimentacaoDto dto, string[] idsMovimentacoes);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> MesclarDocumentoAuxiliarVendaOrcamentoParaDto(MovimentacaoDto dto, string[] idsMovimentacoes);

        /// <summary>
        /// Works from a stored movimentacao reference. The per-item variant below receives the
        /// movimentacao and item as DTOs, together with the same price type, fixed-cost percentage
        /// and formula arguments.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendas(string movimentacaoReferencia, TipoPrecoCustoRelatorio tipoPreco,
            decimal percentualCustoFixo, FormulaLucroLiquidoDto formulaLucroLiquido, FormulaPontoEquilibrioDto formulaPontoEquilibrio);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendasPorItem(MovimentacaoDto movimentacaoDto, ItemDto itemDto,
            TipoPrecoCustoRelatorio tipoPreco, decimal percentualCustoFixo, FormulaLucroLiquidoDto formulaLucroLiquido, FormulaPontoEquilibrioDto formulaPontoEquilibrio);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> GerarNotasManuaisContratos(IEnumerable<string> contratos, IEnumerable<ItemDto> servicos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarDav(IEnumerable<ItemDto> itens, RecebimentoDto recebimento);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> AlterarSituacao(MovimentacaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> ObterMovimentacoesPreenchidasPorReferencia(IEnumerable<string> movimentacoesReferencia);
    }
}
