/*
 * Builds report rows for products and services, always scoped to the caller's company through
 * usuarioIdentity.IdEmpresa. One report lists each company product record with whether its PAF key
 * is valid, optionally keeping only the invalid ones. The other lists finished production orders
 * and, for each, the raw materials actually consumed beside what the technical sheet planned. The
 * constructor stores the injected read repositories in readonly fields, and the methods read from
 * them without writing anything back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Helpers.PackList;
using MelriRa.Application.Main.ProdutosServico.Services;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Constants;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.EmissoesNotaFiscalAgg;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido;
using MelriRa.Domain.Main.Queries;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService: IProdutoServicoRelatorioAppService
    {
        /// <summary>
        /// Readonly read repositories, set once in the constructor; their order here does not
        /// follow the constructor's parameter order, and each is assigned by name.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;
        private readonly IRepositoryRead<Marca> _marcaRepositoryRead;
        private readonly IRepositoryRead<Linha> _linhaRepositoryRead;
        private readonly IRepositoryRead<SaldoIcmsStRetido> _saldoIcmsStRetidoRepositoryRead;
        private readonly ITabelaPrecoRepositoryRead _tabelaPrecoRepositoryRead;
        private readonly IRepositoryRead<ItemRelacaoProdutoServicoEmpresaFornecedor> _relacaoProdutoServicoEmpresaFornecedorRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryRead<TributacaoIbsCbs> _tributacaoIbsCbsRepositoryRead;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IGrupoRepositoryRead _grupoRepositoryRead;
        private readonly IEstoqueQuantidadeRepositoryRead _estoqueQuantidadeRepositoryRead;
        private readonly IRepositoryRead<AlteracaoPreco> _alteracaoPrecoRepositoryRead;
        private readonly IRepositoryRead<LogComponenteAlterado> _logAlteracaoComposicaoRepositoryRead;
        /// <summary>
        /// Parameters are matched to fields by name, so a new repository needs its parameter, field
        /// and assignment added together.
        /// </summary>
        public ProdutoServicoRelatorioAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
            ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead,
            IRepositoryRead<ItemRelacaoProdutoServicoEmpresaFornecedor> relacaoProdutoServicoEmpresaFornecedorRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead, 
            IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead, 
            ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead,
            IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead, 
            IRepositoryRead<Marca> marcaRepositoryRead,
            IRepositoryRead<Linha> linhaRepositoryRead,
            IRepositoryRead<SaldoIcmsStRetido> saldoIcmsStRetidoRepositoryRead,
            IPrecoRepositoryRead precoRepositoryRead,
            IGrupoRepositoryRead grupoRepositoryRead,
            IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead,
            IRepositoryRead<AlteracaoPreco> alteracaoPrecoRepositoryRead,
            IRepositoryRead<LogComponenteAlterado> logAlteracaoComposicaoRepositoryRead,
            IRepositoryRead<TributacaoIbsCbs> tributacaoIbsCbsRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
            _tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
            _relacaoProdutoServicoEmpresaFornecedorRead = relacaoProdutoServicoEmpresaFornecedorRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _marcaRepositoryRead = marcaRepositoryRead;
            _linhaRepositoryRead = linhaRepositoryRead;
            _saldoIcmsStRetidoRepositoryRead = saldoIcmsStRetidoRepositoryRead;
            _precoRepositoryRead = precoRepositoryRead;
            _grupoRepositoryRead = grupoRepositoryRead;
            _estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            _alteracaoPrecoRepositoryRead = alteracaoPrecoRepositoryRead;
            _logAlteracaoComposicaoRepositoryRead = logAlteracaoComposicaoRepositoryRead;
            _tributacaoIbsCbsRepositoryRead = tributacaoIbsCbsRepositoryRead;
        }

        /// <summary>
        /// Reads every product-per-company record of the caller's company and maps each to one
        /// report row; when somenteInvalidos is true, only records whose ChavePafValida is false
        /// are kept, otherwise all records are returned regardless of key state.
        /// </summary>
        public async Task<IEnumerable<RelatorioIntegridadeEstoqueDto>> ObterDadosRelatorioIntegridadeEstoque(bool somenteInvalidos, IUsuarioIdentity usuarioIdentity)
        {
            // EntityBaseSpecification.All() applies no filter of its own, so the company id passed
            // last is what limits the result.
            var produtoServicoEmpresas = await _produtoServicoEmpresaRepositoryRead.Find(EntityBaseSpecification<ProdutoServico>.All(), string.Empty, usuarioIdentity.IdEmpresa);

            return (somenteInvalidos ? produtoServicoEmpresas.Lista.Where(produtoServicoEmpresa => !produtoServicoEmpresa.ChavePafValida) : produtoServicoEmpresas.Lista).Select(item => new RelatorioIntegridadeEstoqueDto
            {
                Ativo = item.ProdutoServico.Ativo,
                ProdutoServicoEmpresaReferencia = item.Id.ToStringEmptyWhenDefault(),
                Codigo = item.ProdutoServico.To<Produto>()?.CodigoBarras.IsEmptyUseNull() ?? item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                ChaveValida = item.ChavePafValida
            });
        }

        /// <summary>
        /// Lists production orders in the Produzido situation with the materials each consumed; a
        /// non-empty ordemProducaoReferencia selects that single order and the date range is then
        /// ignored.
        /// </summary>
        public async Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidosComInsumosUtilizados(System.DateTime dataInicial, System.DateTime dataFinal, string ordemProducaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The repository calls below are synchronous, so the whole body runs inside a started
            // task that the caller awaits.
            return await Task.Factory.StartNew(() =>
            {
                // Every query starts from the company filter combined with the Produzido
                // situation, so orders in any other situation never appear.
                var than = OrdemProducaoSpecification.PorSituacao(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(usuarioIdentity.IdEmpresa), SituacaoOrdemProducao.Produzido);

                // Null or empty reference filters by emission date between dataInicial and
                // dataFinal; otherwise the id filter replaces the date filter on top of the same
                // company and situation filters.
                than = string.IsNullOrEmpty(ordemProducaoReferencia) ? OrdemProducaoSpecification.PorDataHoraEmissao(than, dataInicial, dataFinal) : OrdemProducaoSpecification.PorId(than, ordemProducaoReferencia);

                var ordemProducaos = _ordemProducaoRepositoryRead.Find(than);
                // Gathers the product references of every item in every stage of all selected
                // orders and loads them in one GetIn call, so item descriptions are found in
                // memory instead of one query per item.
                var produtos = _produtoServicoRepositoryRead.GetIn(x => x.Id, ordemProducaos.SelectMany(x => x.Etapas.SelectMany(e => e.Itens.Select(i => i.ProdutoReferencia))));
                var itensUtilizados = new List<ItemProduzidoDto>();
                foreach (var item in ordemProducaos)
                {
                    // Header row per order: QuantidadePrevista is the order's planned Quantidade
                    // and QuantidadeProduzida comes from the stock the order generated.
                    var itemUtilizado = new ItemProduzidoDto
                    {
                        ProdutoDescricao = item.ProdutoDescricao.ToStringEmptyWhenNull(),
                        DataHoraFimProducao = item.ObterDataFim(),
                        DataHoraInicioProducao = item.ObterDataInicio(),
                        NumeroOrdemProducao = item.Numero,
                        ProdutoCodigoInterno = item.CodigoInterno.ToStringEmptyWhenNull(),
                        InformacaoEstoqueProduzido = item.ToTextRelatorio.ToStringEmptyWhenNull(),
                        QuantidadePrevista = item.Quantidade,
                        QuantidadeProduzida = item.Estoque.Quantidade,
                        DuracaoString = item.TempoProducaoString.ToStringEmptyWhenNull(),
                        UnidadeMedida = item.UnidadeMedida.ToStringEmptyWhenNull()
                    };

                    // Planned raw materials from every stage of the order's technical sheet,
                    // flattened and used only as a lookup by ProdutoReferencia; when the same
                    // product appears in more than one stage, only the first match supplies the
                    // planned quantity and loss.
                    var materiasPrimasPrevistas = item.FichaTecnica.EtapasProducao.SelectMany(x => x.MateriasPrimas).Select(x =>
                        new
                        {
                            ProdutoReferencia = x.ProdutoReferencia,
                            Produto = x.Descricao.ToStringEmptyWhenNull(),
                            QuantidadePrevista = x.QuantidadeNecessaria,
                            UnidadeMedida = x.UnidadeMedida.ToStringEmptyWhenNull(),
                            Perda = x.PercentualPerda
                        });

                    // One row per item in every production stage, so a product consumed in two
                    // stages yields two rows.
                    itemUtilizado.MateriasPrimasUtilizadas = item.Etapas.SelectMany(x => x.Itens).Select(x => new ItemMateriaPrimaUtilizadaDto
                    {
                        ProdutoReferencia = x.ProdutoReferencia.ToStringEmptyWhenDefault(),
                        ProdutoDescricao = produtos.FirstOrDefault(p => p.Id.Equals(x.ProdutoReferencia))?.Descricao.RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                        UnidadeMedida = x.UnidadeMedida.ToStringEmptyWhenNull(),
                        QuantidadePrevista = materiasPrimasPrevistas.FirstOrDefault(m => m.ProdutoReferencia.Equals(x.ProdutoReferencia))?.QuantidadePrevista ?? 0,
                        QuantidadeUtilizada = x.Estoque?.Quantidade ?? x.Quantidade,
                        EstoqueUtilizado = x.ToTextRelatorio.ToStringEmptyWhenNull(),
                        Padrao = x is ItemEstoqueIncluidoOrdemProducao ? "Não" : "Sim",
                        PercentualPerdaPrevista = materiasPrimasPrevistas.FirstOrDefault(m => m.ProdutoReferencia.Equals(x.ProdutoReferencia))?.Perda ?? 0,
                        ProdutoSubstituidoDescricao = x is ItemEstoqueOrdemProducao
                            ? materiasPrimasPrevistas.FirstOrDefault(m => m.ProdutoReferencia.Equals(x.To<ItemEstoqueOrdemProducao>().SubstituidoProdutoReferencia))?.Produto ?? string.Empty : string.Empty
                    });

                    // MateriasPrimasUtilizadas holds the projection above without a ToList, so its
                    // lookups run when the row's materials are enumerated.
                    itensUtilizados.Add(itemUtilizado);
                }

                // Rows keep the order in which the repository returned the production orders; no
                // sorting is applied.
                return itensUtilizados;
            });
        }
    }
}
