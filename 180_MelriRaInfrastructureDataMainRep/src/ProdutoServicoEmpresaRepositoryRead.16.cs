/*
 * Read-side queries over company-scoped product and service records, backed by MongoDB query
 * models in `_contextMain` and `_contextCore`. The queries cover an ABC-curve aggregation by
 * subgroup, paging helpers, lookups by ids or codes, a summary projection used for product
 * selection, and supplier-relation lookups. Most methods build a filter through the inherited
 * helpers or directly on a query model, materialize it with `ToListAsync`, and then shape the rows
 * in memory with LINQ to Objects. Several methods chain `ContinueWith` instead of awaiting. A
 * failed query then surfaces when `.Result` is read inside the continuation, which faults the
 * returned task with an `AggregateException`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Factories;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>,
                                                                       IProdutoServicoEmpresaRepositoryRead
    {

        #region CurvaAbc

        /// <summary>
        /// Only the movements are filtered by `filtro`. Product-company, product, subgroup and
        /// price collections are loaded whole and joined in memory. The result is one row per
        /// subgroup description, sorted by profit.
        /// </summary>
        public async Task<IEnumerable<GrupoCurvaAbcDto>> ObterBaseCurvaAbc(DtoFiltroCurvaAbc filtro)
        {
            // The filter decides which movements, and therefore which sold items, enter the curve.
            // An empty result gives an empty list at the end.
            var movimentacoes = await ObterQueryProdutosServicosMovimentacao(filtro).ToListAsync();
            // `OfType` keeps only the `ProdutoEmpresa` subtype, so items pointing at a service
            // record find no match in the inner join below and drop out.
            var produtosEmpresa = (await _contextMain.ProdutoServicoEmpresaQueryModel.ToListAsync()).OfType<ProdutoEmpresa>().ToList();
            var produtos = await _contextMain.ProdutoQueryModel.ToListAsync();
            var subgrupos = await _contextMain.SubGrupoQueryModel.ToListAsync();
            var precos = await _contextMain.PrecoQueryModel.ToListAsync();

            // Only items implementing `IItemDocumentoFiscal` count. The product and price joins
            // are inner joins, so an item with no matching record is skipped, while the subgroup
            // join is a left join through `DefaultIfEmpty`. Example: quantity 3 with cost 2.50
            // gives `totalCusto` 7.50, and with an item total of 10 the profit is 2.50. A missing
            // cost counts as zero, so the whole total becomes profit.
            var query = from movimentacao in movimentacoes
                        from item in movimentacao.Itens.OfType<IItemDocumentoFiscal>()
                        join produtoEmpresa in produtosEmpresa on item.ProdutoServicoEmpresaReferencia equals produtoEmpresa.Id
                        join produto in produtos on produtoEmpresa.ProdutoServicoReferencia equals produto.Id
                        join subgrupoProduto in subgrupos on produto.SubGrupoReferencia equals subgrupoProduto.Id into subgruposProduto
                        from subgrupo in subgruposProduto.DefaultIfEmpty()
                        join preco in precos on produtoEmpresa.PrecoReferencia equals preco.Id
                        let totalCusto = item.Quantidade * (preco.Custo?.Valor ?? decimal.Zero)
                        select new
                        {
                            produtoEmpresa.EstoqueReferencia,
                            item.Quantidade,
                            item.Total,
                            TotalCusto = totalCusto,
                            TotalLucro = item.Total - totalCusto,
                            SubGrupo = subgrupo?.Descricao ?? "Sem grupo informado"
                        };

            // Groups by subgroup description, so distinct subgroups sharing a description merge,
            // and items without a subgroup fall under the fixed text "Sem grupo informado". Each
            // `Where` compares with the group's own key, so every sum covers the whole group.
            var resultados = (from produto in query
                              group produto by produto.SubGrupo into produtoGroup
                              let produtoSelecionado = produtoGroup.First(p => p.SubGrupo == produtoGroup.Key)
                              select new GrupoCurvaAbcDto
                              {
                                  QuantidadeVendida = produtoGroup.Where(p => p.SubGrupo == produtoSelecionado.SubGrupo).Sum(p => p.Quantidade),
                                  TotalVenda = produtoGroup.Where(p => p.SubGrupo == produtoSelecionado.SubGrupo).Sum(p => p.Total),
                                  TotalCusto = produtoGroup.Where(p => p.SubGrupo == produtoSelecionado.SubGrupo).Sum(p => p.TotalCusto),
                                  TotalLucro = produtoGroup.Where(p => p.SubGrupo == produtoSelecionado.SubGrupo).Sum(p => p.TotalLucro),
                                  Subgrupo = produtoSelecionado.SubGrupo
                              })
                             .ToList();

            // Highest profit comes first. `OrderByDescending` is stable, so subgroups with equal
            // profit keep their grouping order.
            resultados = resultados.OrderByDescending(p => p.TotalLucro).ToList();

            return resultados;
        }

        #endregion

        #region Usadas Por Fora

        /// <summary>
        /// Returns at most 100 active records as page 1 with a declared page size of 100, whatever
        /// the real count. Which 100 come back depends on the ordering of `ObterTodasAtivasQuery`.
        /// </summary>
        public async Task<IPage<ProdutoServicoEmpresa>> ObterUltimoProdutoCadastradoPesquisadoSeNovoCadastroV1(string idEmpresa, bool incluirServicos)
        {
            var query = ObterTodasAtivasQuery(idEmpresa);
            if (!incluirServicos)
            {
                // When services are excluded, only records whose `TipoProduto` is
                // `EProdutoServico.Produto` remain.
                query = query.WherePensandoEmNull(w => w.TipoProduto == EProdutoServico.Produto);
            }

            // The continuation wraps the list without checking task status. A faulted query
            // rethrows here through `z.Result`.
            return await query
                       .Limit(100)
                       .ToListAsync()
                       .ContinueWith(z => new Page<ProdutoServicoEmpresa>(z.Result, 1, 100));
        }

        /// <summary>
        /// Page count uses a fixed size of 100, rounded up. For example, 250 records give 2.5,
        /// which rounds to 3, and 0 records give 0. The value is cast to `short` before being
        /// passed on as the page.
        /// </summary>
        public async Task<IPage<ProdutoServicoEmpresa>> ObterUltimaPaginaAsyncV1(string idEmpresa, bool incluirServicos)
        {
            var total = await ContarAsync(idEmpresa, incluirServicos);
            var result = (int)Math.Ceiling(((decimal)total / 100));

            // `TimeSpan.Zero` selects the branch that excludes deleted records and reads from
            // `_contextCore`.
            return await ObterPaginaEmpresaAsyncV1(idEmpresa, TimeSpan.Zero, incluirServicos, 100, (short)result);
        }

        /// <summary>
        /// `pagina` is zero-based for `Skip`. With `tamanho` 100 and `pagina` 2, records 201–300
        /// are read and the page is reported as number 3. `idEmpresa` must parse as an `ObjectId`.
        /// </summary>
        public async Task<IPage<ProdutoServicoEmpresa>> ObterPaginaEmpresaAsyncV1(string idEmpresa, TimeSpan versao, bool incluirServicos, int tamanho, short pagina)
        {
            Expression<Func<ProdutoServicoEmpresa, bool>> queryPaginada;

            // A positive `versao` leaves out the `Excluido` test, so deleted records are included
            // as well.
            if (versao.TotalSeconds > 0)
            {
                queryPaginada = i => i.EmpresaReferencia == new ObjectId(idEmpresa);
            }
            else
            {
                queryPaginada = i => i.EmpresaReferencia == new ObjectId(idEmpresa) && !i._DocumentoRaiz.Excluido;
            }
            if (!incluirServicos)
            {
                // `AndAlso` joins the product-only test onto whichever company filter was chosen
                // above.
                queryPaginada = queryPaginada.AndAlso(i => i.TipoProduto == EProdutoServico.Produto);
            }

            Task<List<ProdutoServicoEmpresa>> queryPersistencia;
            // The same positive-version test picks the source: `ObterQuery` with
            // `WherePensandoEmNull`, or the `_contextCore` query model directly.
            if (versao.TotalSeconds > 0)
            {
                // Sorting by `ProdutoServicoReferencia` before `Skip`/`Limit` gives consecutive
                // pages a consistent order.
                queryPersistencia = ObterQuery().WherePensandoEmNull(queryPaginada)
                                           .OrderBy(z => z.ProdutoServicoReferencia)
                                           .Skip(tamanho * pagina)
                                           .Limit(tamanho)
                                           .ToListAsync();
            }
            else
            {
                queryPersistencia = _contextCore.ProdutoServicoEmpresaQueryModel.Where(queryPaginada)
                                           .OrderBy(z => z.ProdutoServicoReferencia)
                                           .Skip(tamanho * pagina)
                                           .Limit(tamanho)
                                           .ToListAsync();
            }

            var resultado = await queryPersistencia;
            // The page's third argument is the number of rows actually returned, not `tamanho`, so
            // a short last page reports its own size.
            var pageFech = new Page<ProdutoServicoEmpresa>(resultado, pagina + 1, resultado.Count);

            return pageFech;
        }

        /// <summary>
        /// Matches on `ProdutoServicoReferencia`, the referenced product or service, so every
        /// company record pointing at one of the given ids is returned. An empty id list matches
        /// nothing.
        /// </summary>
        public async Task<IEnumerable<ProdutoServicoEmpresa>> ObterProdutoServicoEmpresa(IEnumerable<ObjectId> idsProdutoServico)
        {
            var queryPersistencia = await _contextCore.ProdutoServicoEmpresaQueryModel.Where(i => idsProdutoServico.Contains(i.ProdutoServicoReferencia))
                                           .ToListAsync();

            return queryPersistencia;
        }

        /// <summary>
        /// Despite the parameter name, this matches each record's own `Id` rather than its product
        /// or service reference.
        /// </summary>
        public async Task<IEnumerable<ProdutoServicoEmpresa>> ObterProdutoServicoEmpresaPelosProdutoServico(IEnumerable<ObjectId> idsProdutoServicoEmpresa)
        {
            var queryPersistencia = await _contextCore.ProdutoServicoEmpresaQueryModel.Where(i => idsProdutoServicoEmpresa.Contains(i.Id))
                                           .ToListAsync();

            return queryPersistencia;
        }

        /// <summary>
        /// Takes the first 100 active records, serializes them with `ToBytes` as page 1 inside a
        /// `PageBytes`, and then compresses them. The returned task is not awaited here, so errors
        /// appear only to the caller.
        /// </summary>
        public Task<byte[]> ObterListaCompletaProdutosBytes(string idEmpresa)
        {
            var tamanho = 100;
            var query = ObterTodasAtivasQuery(idEmpresa)
                            .Limit(tamanho)
                            .ToListAsync()
                            .ContinueWith(z => new PageBytes(new Page<ProdutoServicoEmpresa>(z.Result, 1, tamanho).ToBytes(), 1));

            // The second continuation reads the first one's result and passes the stored page size
            // to `CompressBytes`.
            return query
                    .ContinueWith(z => z.Result.PageByte.CompressBytes(z.Result.Pagesize));
        }

        /// <summary>
        /// Builds the selection summary. The company-id lookup starts first and runs while the join
        /// pipeline is composed. Every join is an inner join, so a record missing its product,
        /// price, stock, activity or municipal tax drops out. A record matched by several municipal
        /// tax entries for its activity yields one row per match until the grouping below.
        /// </summary>
        public async Task<IEnumerable<ProdutoServicoResumoDto>> ObterSelectResumoProdutosServicosAsync(string idEmpresa, bool incluirServicos)
        {
            var queryDbEmpresas = _contextCore.EmpresaQueryModel
                                .Where(empresa => empresa.EstruturaEmpresarialReferencia == new Guid(idEmpresa))
                                .Select(e => e.EmpresaId).ToListAsync();

            // Filtro Produtos para a seleção so usuario
            var queryProdutoServico = _contextMain.ProdutoServicoEmpresaQueryModel
                .Select(produtos => new { produtos.PrecoReferencia, produtos.EstoqueReferencia, produtos.CodigoBarrasAlternativosDb, produtos.ProdutoRelacionamentoDb, produtos.ProdutoServicoReferencia, produtos.Descricao, produtos.UnidadeVendaReferencia, produtos.TipoItemSpedParceirosReferencia })
                .Join(
                      _contextMain.ProdutoQueryModel,
                      (produtoEmpresa) => produtoEmpresa.ProdutoServicoReferencia,
                      (produto) => produto.Id,
                      (produtoEmpresa, produto) => new { produtoEmpresa.PrecoReferencia, produtoEmpresa.EstoqueReferencia, produtoEmpresa.CodigoBarrasAlternativosDb, produtoEmpresa.ProdutoRelacionamentoDb, produtoEmpresa.ProdutoServicoReferencia, produtoEmpresa.Descricao, produtoEmpresa.UnidadeVendaReferencia, produtoEmpresa.TipoItemSpedParceirosReferencia, produto.AtividadeReferencia }
                )
                .Join(
                    _contextMain.PrecoQueryModel,
                    (produtoEmpresaProdutoAtividade) => produtoEmpresaProdutoAtividade.PrecoReferencia,
                    (preco) => preco.Id,
                    (produtoEmpresaProdutoAtividade, preco) =>
                        new
                        {
                            produtoEmpresaProdutoAtividade.EstoqueReferencia,
                            produtoEmpresaProdutoAtividade.ProdutoServicoReferencia,
                            produtoEmpresaProdutoAtividade.Descricao,
                            produtoEmpresaProdutoAtividade.UnidadeVendaReferencia,
                            produtoEmpresaProdutoAtividade.TipoItemSpedParceirosReferencia,
                            produtoEmpresaProdutoAtividade.AtividadeReferencia,
                            produtoEmpresaProdutoAtividade.CodigoBarrasAlternativosDb,
                            produtoEmpresaProdutoAtividade.ProdutoRelacionamentoDb,
                            Preco = preco,
                        }
                ).Select(produto => new
                {
                    produto.EstoqueReferencia,
                    produto.ProdutoServicoReferencia,
                    produto.Descricao,
                    produto.Preco,
                    produto.UnidadeVendaReferencia,
                    produto.TipoItemSpedParceirosReferencia,
                    produto.AtividadeReferencia,

                    produto.CodigoBarrasAlternativosDb,
                    produto.ProdutoRelacionamentoDb
                })
                .Join(
                    _contextCore.EstoqueRead,
                    (produtoPrecoRotulos) => produtoPrecoRotulos.EstoqueReferencia,
                    (estoque) => estoque._DocumentoRaiz._id,
                    (produtoPrecoRotulo, estoque) => new
                    {
                        Produto = produtoPrecoRotulo,
                        EstoqueGrupo = estoque
                    }
                ).Join(
                    _contextMain.AtividadeQueryModel,
                    (produtoPrecoRotuloEstoque) => produtoPrecoRotuloEstoque.Produto.AtividadeReferencia,
                    (atividade) => atividade.Id,
                    (produtoPrecoRotuloEstoque, atividade) =>
                        new
                        {
                            produtoPrecoRotuloEstoque.Produto.UnidadeVendaReferencia,
                            produtoPrecoRotuloEstoque.Produto.ProdutoServicoReferencia,
                            produtoPrecoRotuloEstoque.Produto.Descricao,
                            produtoPrecoRotuloEstoque.Produto.Preco,
                            produtoPrecoRotuloEstoque.Produto.TipoItemSpedParceirosReferencia,
                            produtoPrecoRotuloEstoque.Produto.AtividadeReferencia,
                            produtoPrecoRotuloEstoque.Produto.CodigoBarrasAlternativosDb,
                            produtoPrecoRotuloEstoque.Produto.ProdutoRelacionamentoDb,
                            Rotulo = produtoPrecoRotuloEstoque.Produto.Preco.Rotulos.Select(tipoRotulo => tipoRotulo.Value.Nome).FirstOrDefault(),
                            QuantidadeEstoqueEntrada = produtoPrecoRotuloEstoque.EstoqueGrupo.QuantidadesDisponiveisDb
                                                                .Where(p => !p.AsEquals(new Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades.EstoqueQuantidadeValeProdutoGarantiaEntradaDto()))
                                                                .SelectMany(p => p.Quantidades)
                                                                .OfType<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades.EstoqueQuantidadeMovimentacaoEntrada>()
                                                                .Sum(p => p.Quantidade),
                            QuantidadeEstoqueSaida = produtoPrecoRotuloEstoque.EstoqueGrupo.QuantidadesDisponiveisDb
                                                                .Where(p => !p.AsEquals(new Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades.EstoqueQuantidadeValeProdutoGarantiaEntradaDto()))
                                                                .SelectMany(p => p.Quantidades)
                                                                .OfType<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades.EstoqueQuantidadeMovimentacaoSaida>()
                                                                .Sum(p => p.Quantidade)
                        }
                ).Join(
                    _contextMain.TributacaoMunicipalQueryModel,
                     (produtoPrecoRotuloEstoque) => produtoPrecoRotuloEstoque.AtividadeReferencia,
                    (tributacaoMunicipal) => tributacaoMunicipal.AtividadeReferencia,
                    (produtoPrecoRotuloEstoque, tributacaoMunicipal) =>
                        new
                        {
                            produtoPrecoRotuloEstoque.UnidadeVendaReferencia,
                            produtoPrecoRotuloEstoque.ProdutoServicoReferencia,
                            produtoPrecoRotuloEstoque.Descricao,
                            produtoPrecoRotuloEstoque.Preco,
                            produtoPrecoRotuloEstoque.TipoItemSpedParceirosReferencia,
                            produtoPrecoRotuloEstoque.AtividadeReferencia,
                            produtoPrecoRotuloEstoque.CodigoBarrasAlternativosDb,
                            produtoPrecoRotuloEstoque.ProdutoRelacionamentoDb,
                            produtoPrecoRotuloEstoque.Rotulo,
                            produtoPrecoRotuloEstoque.QuantidadeEstoqueEntrada,
                            produtoPrecoRotuloEstoque.QuantidadeEstoqueSaida,
                            AliquotaIss = tributacaoMunicipal.Aliquota
                        }
                );

            // The company ids are awaited only now. They are needed solely for the in-memory price
            // expansion after the main query.
            var queryListEmpresas = await queryDbEmpresas;

            // With `incluirServicos` set, rows of type `AlimentacaoPropria` are excluded;
            // otherwise only that type is kept.
            if (incluirServicos)
            {
                queryProdutoServico = queryProdutoServico.Where(produto => produto.TipoItemSpedParceirosReferencia != ETipoItemParceiro.AlimentacaoPropria);
            }
            else
            {
                queryProdutoServico = queryProdutoServico.Where(produto => produto.TipoItemSpedParceirosReferencia == ETipoItemParceiro.AlimentacaoPropria);
            }

            // Everything after this line runs in memory on the materialized rows.
            var resultadoQuery = await queryProdutoServico.ToListAsync();
            // Rows are grouped by reference, description, price name and first label. `Str` joins
            // secondary codes and alternative barcodes, each prefixed "EAN/", so codes 789 and 123
            // give "EAN/789 - EAN/123". `Preco` yields, for each company id, a clone of the first
            // group price that belongs to a listed company, with `EmpresaId` set to that company
            // and `Def` given that company's own price cost. Stock is entries minus exits summed
            // over the group, so entries 10 and exits 4 give 6.
            var resultado = resultadoQuery
                   .GroupBy(g => new { g.ProdutoServicoReferencia, g.Descricao, g.Preco.Nome, g.Rotulo })
                    .Select(p => new
                    {
                        p.Key.ProdutoServicoReferencia,
                        Str = p.SelectMany(a => (IEnumerable<dynamic>)a.ProdutoRelacionamentoDb.CodigoSecundario ?? Enumerable.Empty<dynamic>())
                            .Concat((IEnumerable<dynamic>)p.SelectMany(a => a.CodigoBarrasAlternativosDb))
                            .Select(a => a.CodigoBarras).Select(c => $"EAN/{c}").Join(" - "),
                        Id = p.Key.ProdutoServicoReferencia,
                        p.Key.Descricao,
                        p.Key.Nome,
                        Preco = queryListEmpresas.Select(empresa => p.FirstOrDefault(a => queryListEmpresas.Contains(a.Preco.EmpresaId))?.Preco.Clone().Set(d => d.EmpresaId = empresa).Def(c => c.Venda.Custo.Valor, b => p.FirstOrDefault(a => a.Preco.EmpresaId == empresa)?.Preco.Venda.Custo.Valor)),
                        Rotulo = p.SelectMany(a => a.Preco.Rotulos.Select(r => string.Concat(r.Key.ObterDescricao(), " - ", a.Rotulo))).FirstOrDefault(),
                        p.FirstOrDefault().UnidadeVendaReferencia,
                        p.FirstOrDefault().TipoItemSpedParceirosReferencia,
                        p.FirstOrDefault().AliquotaIss,
                        QuantidadeEstoque = p.Sum(item => item.QuantidadeEstoqueEntrada - item.QuantidadeEstoqueSaida),
                    })
                    .Select(a => new
                    {
                        a.ProdutoServicoReferencia,
                        a.Str,
                        a.Id,
                        a.Descricao,
                        a.Nome,
                        Rotulo = a.Rotulo,
                        a.UnidadeVendaReferencia,
                        a.TipoItemSpedParceirosReferencia,
                        a.QuantidadeEstoque,
                        a.AliquotaIss,
                        EmpresasPreco = a.Preco,
                    })
                    .Select(p => new ProdutoServicoResumoDto
                    {
                        ProdutosEmpresasIds = p.EmpresasPreco.Select(z => z.EmpresaId.ToString()),
                        ProdutoServicoReferencia = p.ProdutoServicoReferencia,
                        Str = p.Str,
                        Id = p.Id,
                        Descricao = p.Descricao,
                        Nome = p.Nome,
                        Preco = p.EmpresasPreco.Select(z => new ProdutoServicoResumoDto.PrecoInfo { Default = z.Venda.Custo.Valor.Equals(z.Venda.Venda.Valor), ExibirQuantidade = z.Venda.ExibirQuantidade, ValorVenda = (decimal)z.Venda.Venda.Valor, PrecoId = z.Id, PrecoParceiroId = z.EmpresaId }),
                        Rotulo = p.Rotulo,
                        UnidadeVendaReferencia = p.UnidadeVendaReferencia,
                        TipoItemSpedParceirosReferencia = p.TipoItemSpedParceirosReferencia,
                        QuantidadeEstoque = p.QuantidadeEstoque,
                        AliquotaIss = p.AliquotaIss,
                    })
                    .Where(a => a != null);

            // The result is a deferred LINQ chain, not a list, so the grouping and projections run
            // again each time the caller enumerates it.
            return resultado;
        }

        /// <summary>
        /// Selects relation documents holding at least one item of this company, then flattens all
        /// items of those documents, including items belonging to other companies.
        /// </summary>
        public Task<IEnumerable<ItemRelacionamentoFornecedorProdutoServico>> ObterProdutosRelacaoFornecedor(string idEmpresa)
        {
            return _contextMain.RelacaoProdutoFornecedorQueryModel
                       .Where(a => a.Itens.Any(i => i.EmpresaId == new ObjectId(idEmpresa)))
                       .ToListAsync()
                       .ContinueWith(a => a.Result.SelectMany(z => z.Itens));
        }

        #endregion

        #region Importar

        /// <summary>
        /// Unlike the `ObjectId` filters elsewhere, the company is compared here as a `Guid` on the
        /// root document. Codes are matched exactly against `CodigoReferencia`.
        /// </summary>
        public Task<IEnumerable<ProdutoServicoEmpresa>> ObterProdutoServicoEmpresaPorCodigo(string idEmpresa, IEnumerable<string> codigos)
        {
            return _contextMain.ProdutoServicoEmpresaQueryModel
                .Where(p => p._DocumentoRaiz.EmpresaId == new Guid(idEmpresa))
                .Where(p => codigos.Contains(p.CodigoReferencia))
                .ToListAsync()
                .ContinueWith(resultados => resultados.Result.Cast<ProdutoServicoEmpresa>());
        }

        #endregion

        #region Relação produto fornecedor

        /// <summary>
        /// Joins relation documents to the given company ids by `EmpresaReferencia`, flattens their
        /// items, and keeps only `ItemRelacaoProdutoServicoEmpresaFornecedor` items. These are
        /// ordered by `ProdutoServicoEmpresaReferencia` and then cast back to the base item type
        /// for the interface.
        /// </summary>
        public Task<IEnumerable<ItemRelacionamentoFornecedorProdutoServico>> ObterRelacaoProdutoFornecedorAsyncV1(IEnumerable<Guid> ids)
        {
            return _contextMain.RelacaoProdutoFornecedorQueryModel
            .Join(ids,
                   a => a.EmpresaReferencia,
                   i => i,
                   (relacaoProdutoFornecedor, empresasIds) => relacaoProdutoFornecedor
            )
            .ToListAsync()
            .ContinueWith(a => a.Result.SelectMany(z => z.Itens)
                .Where(produtoFornecedor => produtoFornecedor is ItemRelacaoProdutoServicoEmpresaFornecedor itemEmpresaFornecedor)
                .Cast<ItemRelacaoProdutoServicoEmpresaFornecedor>()
                .OrderBy(z => z.ProdutoServicoEmpresaReferencia)
                .AsEnumerable()
                .Cast<ItemRelacionamentoFornecedorProdutoServico>()
            );
        }

        #endregion
    }
}
