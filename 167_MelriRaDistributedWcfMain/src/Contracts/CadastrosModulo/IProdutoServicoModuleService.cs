/*
 * Declares the WCF request-reply contract for company product and service operations: price
 * calculation and update, lookups by id, identifier or code, stock adjustment, retained ICMS-ST
 * balance, raw-material costs, and query and simulation listings. It also merges the inherited
 * add, update, reference and active/inactive search contracts into the same endpoint. Every
 * operation declared here names ApplicationServiceError as its fault contract. Task-returning
 * operations let the implementation run asynchronously, while the others are plain synchronous
 * calls.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Paralelo;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    /// <summary>
    /// The Protected attribute comes from the project's Wcf.Core attributes. Clients see the
    /// inherited contracts as operations of this same service.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface IProdutoServicoModuleService : IAdicionar<ProdutoServicoEmpresaDto>, IAtualizar<ProdutoServicoEmpresaDto>, IPesquisaAtivosInativosCustom, IReferenciaAdicionarService<ProdutoServicoEmpresaDto>, IReferenciaAtualizarService<ProdutoServicoEmpresaDto>
    {
        #region Service

        /// <summary>
        /// The only input is the filter DTO, and the result is price-change items rather than full
        /// product DTOs.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AlteracaoPrecoItemDto>> CalcularPrecoAsync(FiltroAlteracaoDto filtroAlteracaoDto);

        /// <summary>
        /// Takes an explicit array of company product ids plus the same filter type as
        /// CalcularPrecoAsync. It returns full company product DTOs instead of price-change items.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoServicoEmpresaDto>> CalcularPrecoPorProdutoEmpresa(string[] idProdutoServicoEmpresa, FiltroAlteracaoDto filtroAlteracaoDto);

        /// <summary>
        /// Although named Async, it is declared void without IsOneWay, so the call is still
        /// request-reply. The client waits until the service finishes or returns an
        /// ApplicationServiceError fault.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        void AtualizarPrecosAsync(IEnumerable<PrecoDto> dtos);

        /// <summary>
        /// Takes a single text value and yields one DTO. Compare the method further down that takes
        /// the same kind of input but returns a collection.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaPorIdentificador(string informacao);

        /// <summary>
        /// The params keyword only helps C# callers; on the wire the ids travel as a plain string
        /// array. Several ids can be resolved in one round trip.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorId(params string[] produtoServicoEmpresaId);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorIdProdutoServico(params string[] produtoServicoId);

        /// <summary>
        /// Takes the same kind of text input as ObterProdutoServicoEmpresaPorIdentificador but
        /// returns a collection, so one value can yield several entries.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorIdentificadorParaConferenciaEstoque(string informacao);

        /// <summary>
        /// Nothing is returned, so the client only sees a normal reply or an
        /// ApplicationServiceError fault for the given product id and identifier pair.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        void ValidarIdentificador(string idProdutoServico, string identificador);

        /// <summary>
        /// This listing and the next two take the same price-table id and differ only in the DTO
        /// shape they return.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoServicoGeradorArquivoBalancaDto>> ObterProdutoServicoEmpresaPesaveis(string idTabelaPreco);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoTerminalConsultaDto>> ObterProdutoServicoEmpresaTerminalConsulta(string idTabelaPreco);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoServicoGeradorArquivoEtiquetaDto>> ObterProdutoServicoEmpresaEtiquetas(string idTabelaPreco);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        ProdutoServicoEmpresaOutrasInformacoesDto ObterOutrasInformacoes(ProdutoServicoEmpresaDto produtoServicoEmpresaDto);

        /// <summary>
        /// The date bounds are plain DateTime values, and the contract sets no rule on whether they
        /// are inclusive.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> ObterHistoricosMovimentacaoProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, System.DateTime dataInicial, System.DateTime dataFinal);

        /// <summary>
        /// The stock reference is a string, and the date range is passed the same way as in the
        /// product movement history above.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<HistoricoEstoqueMovimentacaoDto> ObterHistoricosEstoqueMovimentacao(string estoqueReferencia, System.DateTime dataInicial, System.DateTime dataFinal);

        /// <summary>
        /// Takes no input and yields plain strings rather than DTOs.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> ObterPrecosEPharma();

        /// <summary>
        /// Adjusts stock by a bare decimal quantity, while AjustarEstoqueGrade carries an
        /// EstoqueDto grade instead.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task AjustarEstoque(string idProdutoEmpresa, decimal quantidade);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task AjustarEstoqueGrade(string idProdutoEmpresa, EstoqueDto grade);

        /// <summary>
        /// Pairs with SalvarSaldoIcmsStRetido: this reads the balance DTO by product reference, and
        /// the other writes a DTO back.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<SaldoIcmsStRetidoDto> ObterSaldoIcmsStRetido(string produtoEmpresaReferencia);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task SalvarSaldoIcmsStRetido(SaldoIcmsStRetidoDto dto);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MateriaPrimaCustoDto>> ObterCustosMateriasPrimas(IEnumerable<string> materiasPrimas);

        /// <summary>
        /// Takes only a reference and returns the resulting company product DTO.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<ProdutoServicoEmpresaDto> AtualizarCustosMateriasPrimas(string produtoEmpresaReferencia);

        /// <summary>
        /// Synchronous, and it takes a List rather than an IEnumerable. The origin and destination
        /// raw materials travel as full DTOs, together with a decimal quantity.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoEmpresaDto> AtualizarMateriasPrimas(List<string> produtosEmpresaReferencia, ProdutoServicoEmpresaDto materiaPrimaOrigem, ProdutoServicoEmpresaDto materiaPrimaDestino, decimal quantidade);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConsultaProdutoDto>> ObterConsultasProduto();

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConsultaProdutoIMendesDto>> ObterConsultasProdutoIMendes();

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConsultaProdutoIMendesDto>> ObterProdutosSimulacaoIMendes();

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoSimulacaoTributacaoDto>> ObterProdutosSimulacaoTributacao(IEnumerable<string> idsProdutoEmpresa);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosServicosPorCodigoInternoOuCodigoBarrasOuCodigoIMendes(string informacao);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaListasPreenchidas(ProdutoServicoEmpresaDto dto);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaListasPreenchidasPorId(string idProdutoServicoEmpresa);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoImagemDto> ObterImagens(IEnumerable<string> idsProdutosServicos);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosProduzidos(string produtoEmpresaReferencia);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosProduzidosPorMateriaPrima(string produtoEmpresaReferencia);

        /// <summary>
        /// Returns a string-keyed dictionary, which WCF serializes as a list of key/value pairs.
        /// The params keyword again only affects C# callers.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Dictionary<string, TributacaoEstadualDto> ObterProdutoServicoEmpresaPorIdProdutoServicoComTributacoesEstaduaisPreenchidas(params string[] idsProdutosServicos);

        /// <summary>
        /// Takes a PesquisaDto search description and returns summary DTOs rather than full company
        /// product DTOs.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicos(PesquisaDto pesquisaDto);

        #endregion
    }
}
