/*
 * Declares the WCF service contract through which clients request product and service report data.
 * Each operation takes filter values such as date ranges, reference strings, Int32 codes or flags,
 * and returns a collection of report DTOs; ComparativoAnualSaidasPorProduto instead returns a
 * single ComparativoAnualDto. Every operation is request-reply and declares
 * ApplicationServiceError as its fault, so a failure declared that way reaches the client as a
 * typed fault of that type. The operations do not depend on each other: the contract expresses no
 * required call order and no shared state. The interface carries the NoProtected attribute, while
 * the other report contracts beside it carry Protected.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// WCF builds each operation's default action from this contract name and the method name, and
    /// the request message's element names from the parameter names. Renaming an interface, a
    /// method or a parameter therefore changes the wire contract seen by existing clients.
    /// </summary>
    [ServiceContract]
    [NoProtected]
    public interface IProdutoServicoRelatorioModuleService
    {
        /// <summary>
        /// Returning Task puts the operation in WCF's task-based asynchronous form. The message on
        /// the wire is the same as for a synchronous method returning the inner collection, so
        /// clients see only the plain result. The dataInicial, dataFinal and consolidado trio here
        /// recurs in several later date-range reports.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LucroMovimentacaoProdutoDto>> ObterLucroMovimentacaoPorProduto(DateTime dataInicial, DateTime dataFinal, Boolean consolidado);

        /// <summary>
        /// Returns CadastroProdutoServicoDto, the same element type as ObterListaProdutoServico
        /// further down, so changing that DTO alters both replies.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CadastroProdutoServicoDto>> ObterCadastroProdutoServico(Int32 codigoTipoItem, String codigoNcm, String codigoGenero, String marcaReferencia, String subgrupoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ComposicaoDto>> ObterComposicoes(String idProdutoServicoEmpresa);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoGradeDto>> ObterProdutosGrade(String subGrupoReferencia, String marcaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoMovimentacaoLoteDto>> ObterHistoricoMovimentacaoLote(String numeroLote);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoMovimentacaoSerialDto>> ObterHistoricoMovimentacaoSerial(String numeroSerial);

        /// <summary>
        /// The String references can be null, but the Int32 codes cannot. The contract therefore
        /// has no way to express "no value" for codigoOpcaoVendavel, quantidadeEstoqueSaldo or
        /// codigoOpcaoPesavel other than an agreed number.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoListaDto>> ObterListaProdutos(String tabelaPrecoReferencia, Int32 codigoOpcaoVendavel, String fornecedorReferencia,
            Int32 quantidadeEstoqueSaldo, Int32 codigoOpcaoPesavel);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ServicoListaDto>> ObterListaServicos(String tabelaPrecoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoTributosListaDto>> ObterListaProdutosComTributos(Int32 codigoClassificacao, Int32 codigoUf);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoSubgrupoDto>> ObterListaProdutosSubgrupos(String subgrupoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoGrupoDto>> ObterListaProdutosGrupos(String grupoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MedicamentoControladoDto>> ObterMedicamentosControlados(Int32 codigoClasseTerapeutica);

        /// <summary>
        /// Takes no parameters, so the caller cannot narrow this result with any filter.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoServicoComCondicaoEspecialDto>> ObterProdutoComCondicaoEspecial();

        /// <summary>
        /// Shares ProdutoLoteValidadeDto with ObterProdutosComControleLote, so both reports expose
        /// the same fields for each item and a DTO change affects both.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoLoteValidadeDto>> ObterProdutosComValidadeEmXDias(Int32 diasParaVencer, Boolean exibirItemSemQuantidade, Boolean exibirItemVencido);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoProdutoServicoDto>> ObterMovimentacoesProdutoServico(String idProdutoServicoEmpresa, DateTime dataInicial, DateTime dataFinal, Boolean consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoCurvaAbcDto>> ObterProdutosCurvaAbc(DateTime dataInicial, DateTime dataFinal, Boolean consolidado, String subgrupoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<GrupoCurvaAbcDto>> ObterGruposCurvaAbc(DateTime dataInicial, DateTime dataFinal, Boolean consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RotatividadeProdutoDto>> ObterRotatividadeProdutos(DateTime dataInicial, DateTime dataFinal, String marcaReferencia, String subgrupoReferencia, String fornecedorReferencia, Boolean consolidado);

        /// <summary>
        /// This is the only operation here that returns one DTO instead of a collection. It takes
        /// two Int32 year values and a single product reference string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ComparativoAnualDto> ComparativoAnualSaidasPorProduto(Int32 anoA, Int32 anoB, String produtoServicoEmpresaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioConferenciaEstoqueDto>> ObterConferenciaEstoques(String produtoServicoEmpresaReferencia);

        /// <summary>
        /// This is the only operation in this contract declared synchronously: it returns
        /// IEnumerable directly rather than a Task. WCF still exposes it as an ordinary
        /// request-reply operation, so clients cannot tell the difference from the messages.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemRelatorioProdutoPorFornecedor> ObterProdutosPorFornecedor(String fornecedorReferencia);

        /// <summary>
        /// This operation and the two ObterItensProduzidosComInsumosUtilizados operations below all
        /// return ItemProduzidoDto, so a field added to that DTO appears in all three replies. Only
        /// this one also takes a colaborador string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidos(DateTime dataInicial, DateTime dataFinal, String ordemProducaoReferencia, String colaborador);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<InsumoConsumidoDto>> ObterItensConsumidos(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidosComInsumosUtilizados(DateTime dataInicial, DateTime dataFinal, String ordemProducaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidosComInsumosUtilizadosPorProdutoProduzido(DateTime dataInicial, DateTime dataFinal, String produtoProduzidoReferencia);

        /// <summary>
        /// This operation and the two below share ProdutoTributacaoDto as their element type. They
        /// differ only in the single reference string they take.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoTributacaoDto>> ObterListaProdutosTributacaoFederal(String tributacaoFederalReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoTributacaoDto>> ObterListaProdutosTributacaoEstadual(String tributacaoEstadualReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoTributacaoDto>> ObterListaProdutosTributacaoIbsCbs(String tributacaoIbsCbsReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoMarcaDto>> ObterListaProdutosPorMarca(String marcaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoLinhaDto>> ObterListaProdutosPorLinha(String linhaReferencia);

        /// <summary>
        /// tabelasPrecoReferencia travels as a serialized string collection, so a client may send
        /// several references, an empty list or null. TipoProdutoServico is an enum, which the
        /// default DataContractSerializer writes by member name, so a value with no defined member
        /// fails to serialize.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioProdutoServicoTabelaPrecoDto>> ObterRelatorioProdutosServicosTabelaPreco(IEnumerable<String> tabelasPrecoReferencia, TipoProdutoServico tipoProdutoServico, Int32 codigoTipoItem);

        /// <summary>
        /// Like the operation above, this one takes a collection of reference strings rather than a
        /// single reference.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<SaldoStRetidoProdutoDto>> ObterSaldoStRetidoPorProduto(IEnumerable<String> tributacoesEstaduaisReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoServicoPrecoEmpresaDto>> ObterListaPrecosProdutoServicoConsolidado(String subGrupoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoListaCatalogoDto>> ObterListaProdutosCatalogo(String tabelaPrecoReferencia, String marcaReferencia, String subGrupoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoServicoEmpresaHistoricoAlteracaoPrecoDto>> ObterHistoricoAlteracaoPrecos(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioIntegridadeEstoqueDto>> ObterDadosRelatorioIntegridadeEstoque(Boolean somenteInvalidos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AlteracaoEstoqueMeiDto>> ObterAlteracoesEstoqueMei(DateTime dataInicial, DateTime dataFinal, String produtoServicoEmpresaReferencia);

        /// <summary>
        /// ObterListaProdutosCatalogo and the two invalid-product lists here all return
        /// ProdutoListaCatalogoDto. The two lists take no filter arguments at all.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoListaCatalogoDto>> ObterListaProdutosBarrasInvalido();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoListaCatalogoDto>> ObterListaProdutosNcmInvalido();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoLoteValidadeDto>> ObterProdutosComControleLote(Int32 opcaoMostrarProdutos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CadastroProdutoServicoDto>> ObterListaProdutoServico(String indiceCalculoPrecoVendaReferencia,
            String marcaReferencia, String subGrupoReferencia);

        /// <summary>
        /// Takes a produtoServicoReferencia string, unlike the neighbouring reports, which take a
        /// produtoServicoEmpresaReferencia.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoSerialDto>> ObterProdutosComControleSerial(String produtoServicoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MateriaPrimaRelatorioDto>> ObterProdutosProduzidosPorMateriaPrimaUtilizada(String produtoServicoEmpresaReferencia);

        /// <summary>
        /// The lowercase string alias used here is the same System.String type as elsewhere in the
        /// file, so the signature's wire shape is unaffected.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LogAlteracaoComposicaoDto>> ObterLogAlteracaoComposicao(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia);
    }
}
