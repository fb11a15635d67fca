/*
 * Declares the company-scoped read repository for ProdutoServicoEmpresa, which returns entities,
 * pages or report DTOs. Company scope comes in three forms across the members: an
 * IUsuarioIdentity, a string id or an ObjectId, so callers pick the overload that matches what
 * they hold. Filters are an ISpecification over either ProdutoServico or ProdutoServicoEmpresa,
 * and the overloads split on that type. The interface also holds members that return void or
 * strings, such as AjustarQuantidadeReservada, RecalcularCustoMedio and AjustarEstoque.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Pbm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public interface IProdutoServicoEmpresaRepositoryRead : IRepositoryEmpresaRead<ProdutoServicoEmpresa>
    {
        /// <summary>
        /// The versao argument is a TimeSpan, and incluirServicos is false when omitted.
        /// </summary>
        Task<IPage<ProdutoServicoEmpresa>> FindMobile(string idEmpresa, short pagina, int tamanho, TimeSpan versao, bool incluirServicos = false);
        Task<IPage<ProdutoServicoEmpresa>> FindRestauranteMobile(string idEmpresa, short pagina, int tamanho);
        /// <summary>
        /// These two paged searches filter with a ProdutoServico specification and default to page
        /// 1 and size int.MaxValue. In the second one, idTabelaPreco sits before pagina. A
        /// positional page number must therefore follow a price-table argument or be passed by
        /// name.
        /// </summary>
        Task<IPage<ProdutoServicoEmpresa>> Find(ISpecification<ProdutoServico> specification, string informacao, IUsuarioIdentity usuarioIdentity, short pagina = 1, int tamanho = int.MaxValue);
        Task<IPage<ProdutoServicoEmpresa>> Find(ISpecification<ProdutoServico> specification, string informacao, string empresaReferencia, string idTabelaPreco = null, short pagina = 1, int tamanho = int.MaxValue);
        /// <summary>
        /// The unpaged overloads split by specification type and scope. ProdutoServico filters take
        /// identity or ObjectId scope with an optional idTabelaPreco, null by default.
        /// ProdutoServicoEmpresa filters take identity scope. The last overload takes no scope at
        /// all.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresa> Find(ISpecification<ProdutoServico> specification, IUsuarioIdentity usuarioIdentity, string idTabelaPreco = null);
        IEnumerable<ProdutoServicoEmpresa> Find(ISpecification<ProdutoServicoEmpresa> specification, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoServicoEmpresa> Find(ISpecification<ProdutoServico> specification, ObjectId empresaReferencia, string idTabelaPreco = null);
        IEnumerable<ProdutoServicoEmpresa> Find(ISpecification<ProdutoServico> specification);
        IEnumerable<ProdutoServicoEmpresa> FindApenasEstoque(ISpecification<ProdutoServicoEmpresa> specification);
        IEnumerable<ProdutoServicoEmpresa> FindAtivosPorPrecoReferencia(IEnumerable<ObjectId> precosReferencia, ObjectId empresaReferencia);
        /// <summary>
        /// The TField values must have the same type as the ProdutoServico field that the
        /// expression selects. The two overloads differ only in the form of the company scope.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresa> GetInProdutoServico<TField>(Expression<System.Func<ProdutoServico, TField>> field, IEnumerable<TField> fieldData, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoServicoEmpresa> GetInProdutoServico<TField>(Expression<System.Func<ProdutoServico, TField>> field, IEnumerable<TField> fieldData, string empresaReferencia);
        IEnumerable<ProdutoServicoEmpresa> GetInSemTributacoes(IEnumerable<ObjectId> ids, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoTerminalConsulta> ObterProdutoTerminalConsulta(IUsuarioIdentity usuarioIdentity, string idTabelaPreco);
        /// <summary>
        /// These validators return nothing. A caller learns the outcome only through the
        /// implementation's behaviour, for example an exception.
        /// </summary>
        void ValidarIdentificadores(ProdutoServico produtoServico);
        void ValidarIdentificadores(string idProdutoServico, string identificador);
        void ValidarIdentificadoresKit(string idKit, string identificador);
        /// <summary>
        /// Mirrors IKitRepositoryRead.ContarParaBalancaComCodigoInvalido, with the same
        /// quantidadeDigitos argument and likewise no company argument.
        /// </summary>
        int ContarPesaveisComCodigoInvalidoParaBalanca(int quantidadeDigitos);
        /// <summary>
        /// Takes an ObjectId array and has no company argument, unlike most lookups here.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresa> GetById(ObjectId[] ids);
        IEnumerable<CadastroProdutoServicoDto> ObterCadastroProdutoServico(int codigoTipoItem, string codigoNcm, string codigoGenero, string marcaReferencia, string subgrupoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoGradeDto> ObterProdutosGrade(string subgrupoReferencia, string marcaReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<HistoricoMovimentacaoLoteDto> ObterHistoricoMovimentacaoLote(string numeroLote, IUsuarioIdentity usuarioIdentity);
        IEnumerable<HistoricoMovimentacaoSerialDto> ObterHistoricoMovimentacaoSerial(string numeroSerial, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// When omitted, fornecedorReferencia is null.
        /// </summary>
        IEnumerable<ProdutoEmpresa> ObterListaProdutos(IUsuarioIdentity usuarioIdentity, string fornecedorReferencia = null);
        IEnumerable<ServicoEmpresa> ObterListaServicos(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The numeric codes and idEmpresa are required, and codigosFiltro defaults to null.
        /// </summary>
        IEnumerable<ProdutoTributosListaDto> ObterListaProdutosComTributos(int codigoClassificacao, int codigoUf, string idEmpresa, bool somenteAtivos, IEnumerable<string> codigosFiltro = null);
        IEnumerable<ProdutoDivergenciaEstoqueFisicoDto> ObterListaProdutosComEstoqueFisico(string idEmpresa);
        IEnumerable<ProdutoSimulacaoTributacaoDto> ObterProdutosSimulacaoTributacao(IEnumerable<string> idsProdutoEmpresa, int codigoUf, string idEmpresa);
        /// <summary>
        /// This query and the next three take a dataInicial and dataFinal pair, a consolidado flag
        /// and an identity.
        /// </summary>
        IEnumerable<MovimentacaoProdutoServicoDto> ObterMovimentacoesProdutoServico(string idProdutoServico, DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoCurvaAbcDto> ObterProdutosCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, string subgrupoReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<GrupoCurvaAbcDto> ObterGruposCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns a Task, unlike the synchronous report queries above. Marca, subgrupo and
        /// fornecedor references arrive as strings.
        /// </summary>
        Task<IEnumerable<RotatividadeProdutoEmpresa>> ObterRotatividadeProdutos(DateTime dataInicial, DateTime dataFinal, string marcaReferencia, string subgrupoReferencia, string fornecedorReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Unlike the query above, this one has no consolidado flag and scopes to a single
        /// produtoServicoEmpresaReferencia.
        /// </summary>
        Task<IEnumerable<RotatividadeProdutoEmpresa>> ComparativoAnualSaidasPorProduto(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia,
            IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosEmpresaParaRegistroP2(ObjectId empresaReferencia);
        IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosEmpresaReplicar(ISpecification<ProdutoServicoEmpresa> specification, short pagina, int tamanho);
        /// <summary>
        /// Three variants over the same ObjectId list: an awaitable one, a synchronous one and the
        /// synchronous AggregateInSyncSemTributacoesUf.
        /// </summary>
        Task<IEnumerable<ProdutoServicoEmpresa>> AggregateIn(IEnumerable<ObjectId> lista);
        IEnumerable<ProdutoServicoEmpresa> AggregateInSync(IEnumerable<ObjectId> lista);
        IEnumerable<ProdutoServicoEmpresa> AggregateInSyncSemTributacoesUf(IEnumerable<ObjectId> lista);
        /// <summary>
        /// Takes no company argument, only a date and the somenteQuantidadeZerada flag.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresa> ObterProdutosPorDataUltimaVendaMenorIgual(DateTime dataUltimaMovimentacao, bool somenteQuantidadeZerada);
        IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicosResumo(int tipo, bool ativo, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// These two return IPage directly rather than a Task, and they require pagina and tamanho.
        /// Sort and order stay optional.
        /// </summary>
        IPage<ProdutoServicoEmpresa> FindParaMovimentacao(string informacao, string idEmpresa, short pagina, int tamanho, SortType pSort = SortType.Asc, Expression<System.Func<ProdutoServicoEmpresa, object>> pOrderBy = null);
        IPage<ProdutoServicoEmpresa> ObterAtivosPorSubGrupo(ObjectId idSubGrupo, string idEmpresa, short pagina, int tamanho, SortType pSort = SortType.Asc, Expression<System.Func<ProdutoServicoEmpresa, object>> pOrderBy = null);
        /// <summary>
        /// Both import lookups take one list of catalogue codes, one list of barcodes and an
        /// ObjectId company.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresa> FindParaImportacaoAbcFarma(IEnumerable<string> codigosAbcFarma, IEnumerable<string> codigosBarras, ObjectId idEmpresa);
        IEnumerable<ProdutoServicoEmpresa> FindParaImportacaoGuiaDaFarmacia(IEnumerable<string> codigosGuiaDaFarmacia, IEnumerable<string> codigosBarras, ObjectId idEmpresa);
        /// <summary>
        /// Neither of these lookups takes any argument.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresa> FindSemCodigoGuiaDaFarmacia();
        IEnumerable<ProdutoServicoEmpresa> FindSemCodigoAbcFarma();
        IEnumerable<EstoqueEmpresa> ObterEstoquesEmpresa(string produtoReferencia);
        IEnumerable<Estoques.ConferenciaEstoque> ObterConferenciaEstoques(string idempresa, string produtoServicoEmpresaReferencia);
        /// <summary>
        /// Returns a sequence of strings rather than entities. The flag and the optional product
        /// reference are both passed explicitly.
        /// </summary>
        IEnumerable<string> AjustarEstoque(string idEmpresa, bool apenasEstoquesComDivergencia, string produtoServicoEmpresaReferencia);
        void AjustarQuantidadeReservada();
        void RecriarIdentificadores();
        ProdutoConsultaPreco ObterProdutoConsultaPreco(string idEmpresa, string codigoBarras);
        Task<IEnumerable<string>> ObterPrecosEPharma(string idEmpresa);
        ItemTabelaPrecoVidaLink ObterPrecosVidaLink(string idEmpresa, string codigoBarras);
        /// <summary>
        /// The returned ComposicaoMontagem depends on both the composition id and the
        /// componentesRemovidos passed with it.
        /// </summary>
        ComposicaoMontagem ObterComposicaoMontagem(string composicaoEmpresaId, IEnumerable<ComponenteBase> componentesRemovidos);
        Task<IEnumerable<ItemConferenciaEstoque>> ObterItensConferenciaEstoqueExcetoLista(IEnumerable<ObjectId> produtosServicosEmpresa, ObjectId empresaReferencia);
        IEnumerable<ProdutoServicoEmpresa> ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(ISpecification<ProdutoServicoEmpresa> specification);
        IEnumerable<ProdutoProduzidoEmpresa> ObterProdutosProduzidosPreenchidos(IEnumerable<ObjectId> produtosProduzidos);
        IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosEmpresaSintegra(IEnumerable<ObjectId> ids);
        void RecalcularCustoMedio(bool todosProdutos);
        IEnumerable<ProdutoEmpresaEcommerce> ObterProdutosEmpresaEcommerce(IEnumerable<ObjectId> produtosEmpresaReferencia);
        IEnumerable<ProdutoServicoEmpresa> ObterProdutoServicoEmpresaSincronizacaoEcommerce(ISpecification<ProdutoServicoEmpresa> specification);
        /// <summary>
        /// Same shape as FindParaMovimentacao: a synchronous IPage with required pagina and tamanho
        /// and optional sort and order.
        /// </summary>
        IPage<ProdutoServicoEmpresa> FindParaIMendes(string informacao, string idEmpresa, short pagina, int tamanho, SortType pSort = SortType.Asc,
            Expression<System.Func<ProdutoServicoEmpresa, object>> pOrderBy = null);
        void ExcluirEstoqueFisicoDivergente(string idEmpresa);
        ProdutoServicoEmpresa ObterPreenchidoPorId(ObjectId id);
        /// <summary>
        /// Because the parameter is params, callers can pass one entity, several entities or an
        /// array, and they receive a sequence back.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresa> PreencherTributacoesEstaduais(params ProdutoServicoEmpresa[] produtosServicosEmpresa);
        /// <summary>
        /// Overloads the earlier ObterProdutosServicosResumo, which takes (int, bool, identity),
        /// with (int, int, identity). An int as the second argument selects this overload, and a
        /// bool selects the other.
        /// </summary>
        IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicosResumo(int pagina, int quantidadePorPagina, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ObjectId> ObterIdsProdutoServicoEmpresaPorPrecoReferencia(IEnumerable<ObjectId> precosReferencia);
        /// <summary>
        /// Takes no arguments and returns only ObjectId references.
        /// </summary>
        IEnumerable<ObjectId> ObterReferenciasTributacoesEmUso();
    }
}
