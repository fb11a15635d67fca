/*
 * Declares the application-service contract for product and service reports. Each member takes
 * filter values, such as a date range, reference strings or integer codes, and returns report rows
 * as DTO collections or a single DTO. Most members also take an IUsuarioIdentity. A few take an
 * explicit company id or no user argument at all. Members returning IEnumerable are synchronous,
 * while those returning Task must be awaited before the rows can be read. Several members take a
 * bool consolidado next to the dates.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// IEnumerable results do not promise a materialized list, so a caller that iterates more than
    /// once should copy the result to a list first.
    /// </summary>
    public interface IProdutoServicoRelatorioAppService
    {
        /// <summary>
        /// Here consolidado comes last, after usuarioIdentity, while later members put it before
        /// usuarioIdentity. Each positional call must follow the order of its own signature.
        /// </summary>
        IEnumerable<LucroMovimentacaoProdutoDto> ObterLucroMovimentacaoPorProduto(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado);
        /// <summary>
        /// codigoTipoItem is an int while the other filters are string references; the contract
        /// does not define which values leave a filter unapplied.
        /// </summary>
        IEnumerable<CadastroProdutoServicoDto> ObterCadastroProdutoServico(int codigoTipoItem, string codigoNcm, string codigoGenero, string marcaReferencia, string subgrupoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ComposicaoDto> ObterComposicoes(string idProdutoServicoEmpresa, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoGradeDto> ObterProdutosGrade(string subGrupoReferencia, string marcaReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<HistoricoMovimentacaoLoteDto> ObterHistoricoMovimentacaoLote(string numeroLote, IUsuarioIdentity usuarioIdentity);
        IEnumerable<HistoricoMovimentacaoSerialDto> ObterHistoricoMovimentacaoSerial(string numeroSerial, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoListaDto> ObterListaProdutos(string tabelaPrecoReferencia, int codigoOpcaoVendavel, string fornecedorReferencia, int quantidadeEstoqueSaldo, int codigoOpcaoPesavel, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoListaCatalogoDto> ObterListaProdutosCatalogo(string tabelaPrecoReferencia, string marcaReferencia, string subGrupoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ServicoListaDto> ObterListaServicos(string tabelaPrecoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoTributosListaDto> ObterListaProdutosComTributos(int codigoClassificacao, int codigoUf, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoSubgrupoDto> ObterListaProdutosSubgrupos(string subgrupoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoGrupoDto> ObterListaProdutosGrupos(string grupoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<MedicamentoControladoDto> ObterMedicamentosControlados(int codigoClasseTerapeutica, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes no parameters, not even a user identity, so no company or user scoping can be
        /// passed in by the caller.
        /// </summary>
        IEnumerable<ProdutoServicoComCondicaoEspecialDto> ObterProdutoComCondicaoEspecial();
        /// <summary>
        /// diasParaVencer is a plain int count of days. The two bools that follow are positional
        /// and share a type, so swapping them still compiles.
        /// </summary>
        IEnumerable<ProdutoLoteValidadeDto> ObterProdutosComValidadeEmXDias(IUsuarioIdentity usuarioIdentity, int diasParaVencer, bool exibirItemSemQuantidade, bool exibirItemVencido);
        IEnumerable<MovimentacaoProdutoServicoDto> ObterMovimentacoesProdutoServico(string idProdutoServico, DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoCurvaAbcDto> ObterProdutosCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, string subgrupoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<GrupoCurvaAbcDto> ObterGruposCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Awaiting the Task yields the rows; the three string references come before consolidado
        /// and the identity.
        /// </summary>
        System.Threading.Tasks.Task<IEnumerable<RotatividadeProdutoDto>> ObterRotatividadeProdutos(DateTime dataInicial, DateTime dataFinal, string marcaReferencia, string subgrupoReferencia, string fornecedorReferencia,
            bool consolidado, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The two years are plain ints, and the result is one ComparativoAnualDto rather than a
        /// collection.
        /// </summary>
        System.Threading.Tasks.Task<ComparativoAnualDto> ComparativoAnualSaidasPorProduto(int anoA, int anoB, string produtoServicoEmpresaReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes idEmpresa explicitly instead of an IUsuarioIdentity, so the caller chooses the
        /// company.
        /// </summary>
        IEnumerable<RelatorioConferenciaEstoqueDto> ObterConferenciaEstoques(string idEmpresa, string produtoServicoEmpresaReferencia);
        IEnumerable<ItemRelatorioProdutoPorFornecedor> ObterProdutosPorFornecedor(string fornecedorReferencia, IUsuarioIdentity usuarioIdentity);
        System.Threading.Tasks.Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidos(
            DateTime dataInicial, DateTime dataFinal, string ordemProducaoReferencia, string colaboradorReferencia, IUsuarioIdentity usuarioIdentity);
        System.Threading.Tasks.Task<IEnumerable<InsumoConsumidoDto>> ObterItensConsumidos(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        System.Threading.Tasks.Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidosComInsumosUtilizados(DateTime dataInicial, DateTime dataFinal, 
            string ordemProducaoReferencia, IUsuarioIdentity usuarioIdentity);
        System.Threading.Tasks.Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidosComInsumosUtilizadosPorProdutoProduzido(DateTime dataInicial, DateTime dataFinal,
            string produtoProduzidoReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The federal, state and IbsCbs lists share ProdutoTributacaoDto as their row type, so one
        /// consumer can render any of them.
        /// </summary>
        IEnumerable<ProdutoTributacaoDto> ObterListaProdutosTributacaoFederal(string tributacaoFederalReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoTributacaoDto> ObterListaProdutosTributacaoEstadual(string tributacaoFederalReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoTributacaoDto> ObterListaProdutosTributacaoIbsCbs(string tributacaoFederalIbsCbs, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoMarcaDto> ObterListaProdutosPorMarca(string marcaReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoLinhaDto> ObterListaProdutosPorLinha(string linhaReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Accepts several price-table references at once, plus a TipoProdutoServico enum value and
        /// an integer item-type code, and returns asynchronously.
        /// </summary>
        System.Threading.Tasks.Task<IEnumerable<RelatorioProdutoServicoTabelaPrecoDto>> ObterRelatorioProdutosServicosTabelaPreco(IEnumerable<string> tabelasPrecoReferencia, Infrastructure.Crosscutting.Enum.TipoProdutoServico tipoProdutoServico,
            int codigoTipoItem, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes a collection of state tax references rather than a single one.
        /// </summary>
        IEnumerable<SaldoStRetidoProdutoDto> ObterSaldoStRetidoPorProduto(IEnumerable<string> tributacoesEstaduaisReferencia,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes only a subgroup reference, with neither a user identity nor a company id.
        /// </summary>
        System.Threading.Tasks.Task<IEnumerable<ProdutoServicoPrecoEmpresaDto>> ObterListaPrecosProdutoServicoConsolidado(string subGrupoReferencia);

        IEnumerable<ProdutoServicoEmpresaHistoricoAlteracaoPrecoDto> ObterHistoricoAlteracaoPrecos(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// somenteInvalidos is the only filter; the identity supplies the user context.
        /// </summary>
        System.Threading.Tasks.Task<IEnumerable<RelatorioIntegridadeEstoqueDto>> ObterDadosRelatorioIntegridadeEstoque(bool somenteInvalidos, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes a date range and a product reference but no user identity.
        /// </summary>
        IEnumerable<AlteracaoEstoqueMeiDto> ObterAlteracoesEstoqueMei(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia);
        /// <summary>
        /// This member and the next return ProdutoListaCatalogoDto, the same row type as
        /// ObterListaProdutosCatalogo, and take only the identity.
        /// </summary>
        IEnumerable<ProdutoListaCatalogoDto> ObterListaProdutosBarrasInvalido(IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoListaCatalogoDto> ObterListaProdutosNcmInvalido(IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// opcaoMostrarProdutos is an int option code whose values this contract does not define.
        /// </summary>
        IEnumerable<ProdutoLoteValidadeDto> ObterProdutosComControleLote(int opcaoMostrarProdutos, IUsuarioIdentity usuarioIdentity);
        IEnumerable<CadastroProdutoServicoDto> ObterListaProdutoServico(string indiceCalculoPrecoVendaReferencia, string marcaReferencia, string subGrupoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoSerialDto> ObterProdutosComControleSerial(string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The return type is fully qualified because its namespace is not among the usings.
        /// </summary>
        IEnumerable<MelriRa.Application.Main.Dto.Industrias.FichasTecnicas.MateriaPrimaRelatorioDto> ObterProdutosProduzidosPorMateriaPrimaUtilizada(string produtoServicoEmpresaReferencia, 
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns a Task and filters by period and product reference.
        /// </summary>
        System.Threading.Tasks.Task<IEnumerable<LogAlteracaoComposicaoDto>> ObterLogAlteracaoComposicao(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia, 
            IUsuarioIdentity usuarioIdentity);
    }
}
