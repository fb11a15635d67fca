/*
 * Builds the outgoing-movement report rows (ItemMovimentadoDto) in two variants: one labels each
 * product with its linked product lines, the other with the brand read from the product history on
 * the item. Both methods follow the same path. First they resolve the matching product-company
 * records through GetProdutoComHistoricoPorFiltro. Then they build a single movement query from
 * the date range, import type, status, fiscal period, product and seller filters, and load the
 * movements once. Finally, for each requested company, they filter the items in memory, group them
 * and aggregate each group into one DTO that ProcessarEstoque post-processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Marcas;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Application.Utils.Relatorios;
using MelriRa.Application.Utils.SqlGenerator;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns one DTO per group of description, internal code, line label and product-company
        /// reference, and also per recipient when agruparPorPessoa is set. Groups are appended
        /// company by company, in the order ToPessoaObjectId yields the companies.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> GerarMovimentacaoSaidaRelatorioFaturamentoRelatorio(RelatorioMovimentacaoSaidaParametersDto parameters)
        {
            var content = parameters.content;
            var agruparPorPessoa = parameters.agruparPorPessoa;
            var produtosServicosEmpresaParameters = parameters.ProdutosServicos.ToList();
            // The free-text product token is turned into its where-clause search form before it
            // reaches the repository filter.
            var tokenFilterProduto = HelperString.ProcessFilterTokenSearchWhereClause(parameters.TokenProdutoServico);
            var produtoServicoRepository = this.GetProdutoServicoRepository();
            // resultado drives three later steps: the database product filter (through
            // Referencia), the in-memory item filter (through Id) and the line lookup. If it is
            // empty, no item passes the In check below, so the report comes back empty.
            var resultado =
                produtoServicoRepository.GetProdutoComHistoricoPorFiltro(
                    new ProdutoComHistoricoPorFiltroParameters()
                    {
                        EmpReferencia = parameters.content.empresaReferencia,
                        TokenProduto = tokenFilterProduto,
                        Produtos = produtosServicosEmpresaParameters
                    }).ToList();

            // The dictionary is keyed by ProdutoServicoEmpresa Id and is read with each item's
            // ProdutoServicoEmpresaReferencia. A product with no entry gets a null Marca.
            Dictionary<ObjectId, string> linhasPorProdutoServicoEmpresa = ObterLinhasDoProduto(produtoServicoRepository, resultado);

            // Only PeriodoFiscalEnum.Outro takes the free dates typed in content; every other
            // period mode takes its bounds from content.Data. For example, Outro with dataInicial
            // on the 1st and dataFinal on the 31st keeps movements dated on both ends, since both
            // comparisons are inclusive.
            var dataInicial = content.PeriodoFiscal == PeriodoFiscalEnum.Outro ? content.dataInicial : content.Data.DataInicial;
            var dataFinal = content.PeriodoFiscal == PeriodoFiscalEnum.Outro ? content.dataFinal : content.Data.DataFinal;

            // Base query: it includes Itens and keeps only movements imported from an XML file or
            // entered manually whose fiscal document status is Importado or ImportadoParcialmente.
            // Each anonymous-object property name must match the @placeholder built by
            // string.Format.
            var queryComponents = new QueryComponents<Movimentacao>()
            {
                IncludeProperties = new[]
                {
                    QueryComponents<Movimentacao>.ExpressionProductIsNotNull(x => x.Itens)
                },
                FindByParameters = new List<QueryParameter>()
                {
                    new PersistenceParameter(string.Format("{0} >= @{0}", "DataMovimentacao"), new { DataMovimentacao = dataInicial }),
                    new PersistenceParameter(string.Format("{0} <= @{0}", "DataMovimentacao"), new { DataMovimentacao = dataFinal }),
                    new PersistenceParameter(string.Format("{0} IN (@{0}) AND {1} IN (@{1})", "SistemaArquivoTipoImportacao", "StatusDocumentoFiscal"),
                        new { SistemaArquivoTipoImportacao = new[] { SistemaArquivoTipoImportacaoEnum.ArquivoXml, SistemaArquivoTipoImportacaoEnum.Manual },
                            StatusDocumentoFiscal = new[] { StatusDocumentoFiscal.Importado, StatusDocumentoFiscal.ImportadoParcialmente }
                        }),
                },
            };

            // ApenasMostrarSomentePeriodoFiscal adds a fiscal-period code match on top of the date
            // range. PeriodoFiscalNaoEncerrado adds a condition parameterized with
            // PeriodoFiscalEncerrado. The other modes add nothing.
            if (parameters.content.PeriodoFiscal == PeriodoFiscalEnum.ApenasMostrarSomentePeriodoFiscal)
            {
                queryComponents.FindByParameters.Add(
                    new PersistenceParameter("CodigoPeriodoFiscal = @periodoFiscal", new { periodoFiscal = content.Data.Referencia }));
            }
            else if (parameters.content.PeriodoFiscal == PeriodoFiscalEnum.PeriodoFiscalNaoEncerrado)
            {
                queryComponents.FindByParameters.Add(
                    new PersistenceParameter("({0} IS NULL OR {0} != @{0})", new { PeriodoFiscal = PeriodoFiscalEnum.PeriodoFiscalEncerrado }));
            }

            // Narrows the movements on the database side. For TipoItem.Produto it matches the
            // nested product id; otherwise it matches the item's company-product reference. Both
            // branches pass the Referencia values from resultado.
            if (parameters.content.IncludeFilterByProdutoServico)
            {
                queryComponents.FindByParameters.Add(parameters.content.TipoItemEnum == TipoItem.Produto ?
                    new PersistenceParameter("Itens.ProdutoServico._id IN (@{0})", new { ProdutosServicos = resultado.Select(x => x.Referencia).ToArray() }) :
                    new PersistenceParameter("Itens.ProdutoServicoEmpresaReferencia IN (@{0})", new { ProdutosServicos = resultado.Select(x => x.Referencia).ToArray() }));
            }

            if (content.IncludeFilterByVendedor)
            {
                // The seller arrives as a string and is parsed into an ObjectId reference before
                // it is compared with Itens.VendedorReferencia.
                var objVendedorReferencia = HelperObjectId.TryParseReferencia(content.VendedorReferencia);
                queryComponents.FindByParameters.Add(new PersistenceParameter("Itens.VendedorReferencia == @{0}", new {VendedorReferencia = objVendedorReferencia}));
            }

            // An empty value here switches the in-memory item predicate below from a plain
            // not-cancelled check to an equality check on the seller.
            var vendedorReferencia = content.IncludeFilterByVendedor ? content.VendedorReferencia : string.Empty;

            // The movements are fetched once and reused for every company in the loop, so
            // everything after this line runs in memory.
            var movimentacoes = this.GetMovimentacaoRepository().GetAll(queryComponents);
            var itensMovimentados = new List<ItemMovimentadoDto>();

            // The company references are resolved to people through the person repository, and
            // only the name, the formatted document and the reference are kept for the rows.
            foreach (var empresa in content.empresasReferencias.ToPessoaObjectId(this.GetPessoaRepository()).Select(x => new { x.Nome, x.CpfCnpjFormatado, x.PessoaReferencia }))
            {
                // An item is kept only if it implements IItemDocumentoAuxiliarProduto, is not
                // cancelled, has a fiscal operation that moves both stock and finances, and has a
                // product-company reference among resultado's Ids; when a seller is given, it must
                // also match that seller. Marca comes from the line dictionary and is null when
                // the product has no entry there. The result is materialized before grouping.
                var resultadoFatRelQuery = movimentacoes
                    .Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia))
                    .SelectMany(m =>
                        m.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(i => (vendedorReferencia.IsNullOrEmpty() ? !i.Cancelado : i.VendedorReferencia.Equals(HelperObjectId.TryParseReferencia(vendedorReferencia))) &&
                            !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                            i.ProdutoServicoEmpresaReferencia.In(resultado.Select(x => x.Id).ToArray())))
                    .Select(item => new
                    {
                        item.ProdutoServico.CodigoInterno,
                        Descricao = item.ProdutoServico.Descricao,
                        item.Quantidade,
                        item.PrecoUnitario,
                        item.TotalDesconto,
                        item.Total,
                        item.EstoqueMovimentacao,
                        item.TotalOutrasDespesas,
                        Marca = linhasPorProdutoServicoEmpresa.ContainsKey(item.ProdutoServicoEmpresaReferencia) ? linhasPorProdutoServicoEmpresa[item.ProdutoServicoEmpresaReferencia] : null,
                        item.ProdutoServicoEmpresaReferencia,
                        Nome = agruparPorPessoa ? item.Destinatario.Nome : null,
                        CpfCnpj = agruparPorPessoa ? item.Destinatario.CpfCnpjFormatado : null
                    })
                    .ToList();

                // When agruparPorPessoa is false, the name and document in the key become "", so
                // all recipients fold into one row per product. For example, three items of one
                // product sold to two customers give two rows when the flag is true and one row
                // when it is false.
                var resultadoFatRelQueryGrouped = resultadoFatRelQuery
                    .GroupBy(
                        x => new
                        {
                            x.Descricao,
                            x.CodigoInterno,
                            x.Marca,
                            x.ProdutoServicoEmpresaReferencia,
                            Nome = agruparPorPessoa ? x.Nome : "",
                            CpfCnpj = agruparPorPessoa ? x.CpfCnpj : ""
                        });

                // Preco is the plain average of the unit prices, not weighted by quantity. For
                // example, one unit at 10 and three units at 20 give Preco 15 and Quantidade 4.
                // Estoque keeps one projected entry per item, and ProcessarEstoque runs on each
                // DTO after it is built.
                itensMovimentados.AddRange(resultadoFatRelQueryGrouped.Select(vendasGrupo => new ItemMovimentadoDto()
                {
                    CodigoInterno = vendasGrupo.Key.CodigoInterno,
                    Descricao = vendasGrupo.Key.Descricao,
                    Preco = vendasGrupo.Average(x => x.PrecoUnitario),
                    Quantidade = vendasGrupo.Sum(x => x.Quantidade),
                    Desconto = vendasGrupo.Sum(x => x.TotalDesconto),
                    OutrasDespesas = vendasGrupo.Sum(x => x.TotalOutrasDespesas),
                    Total = vendasGrupo.Sum(x => x.Total),
                    Estoque = vendasGrupo.Select(i => i.EstoqueMovimentacao.ProjectedAsDto()).ToList(),
                    Empresa = empresa.Nome,
                    CnpjEmpresa = empresa.CpfCnpjFormatado,
                    Marca = vendasGrupo.Key.Marca.ToStringEmptyWhenNull(),
                    ProdutoServicoEmpresaReferencia = vendasGrupo.Key.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    NomePessoa = agruparPorPessoa ? vendasGrupo.Key.Nome.ToStringEmptyWhenNull() : "",
                    CpfCnpjPessoa = agruparPorPessoa ? vendasGrupo.Key.CpfCnpj.ToStringEmptyWhenNull() : ""
                }.ProcessarEstoque()));
            }

            // The list is empty when no company resolves or no item survives the filters.
            return itensMovimentados;
        }

        /// <summary>
        /// Builds a label per ProdutoServicoEmpresa Id from the lines (categories) of its product,
        /// using only the lines linked to that record's company.
        /// </summary>
        private static Dictionary<ObjectId, string> ObterLinhasDoProduto(IProdutoServicoRepository produtoServicoRepository, List<ProdutoServicoEmpresa> resultado)
        {
            var linhasPorProdutoServicoEmpresa = new Dictionary<ObjectId, string>();
            // One query loads every product whose Referencia appears in resultado, together with
            // each line's category and its parent category, so the loop below makes no further
            // repository calls.
            var produtoServicos = produtoServicoRepository.GetAll(new QueryComponents<ProdutoServico>()
            {
                IncludeProperties =
                    new IncludeComponents<ProdutoServico>(x => x.Linhas.Select(y => y.Categoria.PaiCategoria)),
                FilterByParameters = new PersistenceParameterFilter("Referencia IN (@referencias)",
                    new { referencias = resultado.Select(x => x.Referencia).ToArray() }),
            });

            foreach (var produtoServicoEmpresa in resultado)
            {
                // A product-company record whose product was not loaded gets no entry at all.
                var produtoServico = produtoServicos.FirstOrDefault(x => x.Referencia == produtoServicoEmpresa.Referencia);
                if (produtoServico is not null)
                {
                    // Matching lines are joined in their stored order with ", ". For example,
                    // lines A then B give "A, B".
                    foreach (var produtoServicoVinculado in produtoServico.Linhas.Where(x => x.VinculoEmpresaReferencia == produtoServicoEmpresa.EmpresaReferencia))
                    {
                        if (linhasPorProdutoServicoEmpresa.ContainsKey(produtoServicoEmpresa.Id))
                            linhasPorProdutoServicoEmpresa[produtoServicoEmpresa.Id] += ", " + produtoServicoVinculado.Categoria.Descricao;
                        else
                            linhasPorProdutoServicoEmpresa.Add(produtoServicoEmpresa.Id, produtoServicoVinculado.Categoria.Descricao);
                    }
                    // When the product has a PaiLinha, its description replaces any joined text,
                    // and it also creates the entry when no line matched.
                    if (produtoServico.PaiLinha is not null) 
                        linhasPorProdutoServicoEmpresa[produtoServicoEmpresa.Id] = produtoServico.PaiLinha.Descricao;
                }
            }

            // Entries are missing for products that have neither a matching line nor a PaiLinha.
            return linhasPorProdutoServicoEmpresa;
        }

        /// <summary>
        /// Uses the same product resolution, query and item filter as the billing variant. It
        /// differs in taking the brand from the item's product history and in grouping on the
        /// recipient fields as they were projected.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> GerarMovimentacaoSaidaRelatorioCompraRelatorio(RelatorioMovimentacaoSaidaParametersDto parameters)
        {
            var content = parameters.content;
            var agruparPorPessoa = parameters.agruparPorPessoa;
            var produtosServicosEmpresaParameters = parameters.ProdutosServicos.ToList();
            var tokenFilterProduto = HelperString.ProcessFilterTokenSearchWhereClause(parameters.TokenProdutoServico);
            var produtoServicoRepository = this.GetProdutoServicoRepository();
            var resultado =
                    produtoServicoRepository.GetProdutoComHistoricoPorFiltro(new ProdutoComHistoricoPorFiltroParameters()
                    {
                        EmpReferencia = parameters.content.empresaReferencia,
                        TokenProduto = tokenFilterProduto,
                        Produtos = produtosServicosEmpresaParameters
                    }).ToList();

            // Same date rule as above: only Outro uses the free dates, and every other mode uses
            // content.Data.
            var dataInicial = content.PeriodoFiscal == PeriodoFiscalEnum.Outro ? content.dataInicial : content.Data.DataInicial;
            var dataFinal = content.PeriodoFiscal == PeriodoFiscalEnum.Outro ? content.dataFinal : content.Data.DataFinal;

            // The base query is identical to the billing variant: Itens included, inclusive date
            // bounds, XML or manual import, and Importado or ImportadoParcialmente status.
            var queryComponents = new QueryComponents<Movimentacao>()
            {
                IncludeProperties = new[] { QueryComponents<Movimentacao>.ExpressionProductIsNotNull(x => x.Itens) },
                FindByParameters = new List<QueryParameter>()
                {
                    new PersistenceParameter(string.Format("{0} >= @{0}", "DataMovimentacao"), new {DataMovimentacao = dataInicial}),
                    new PersistenceParameter(string.Format("{0} <= @{0}", "DataMovimentacao"), new {DataMovimentacao = dataFinal}),
                    new PersistenceParameter(string.Format("{0} IN (@{0}) AND {1} IN (@{1})", "SistemaArquivoTipoImportacao", "StatusDocumentoFiscal"),
                        new { SistemaArquivoTipoImportacao = new[] { SistemaArquivoTipoImportacaoEnum.ArquivoXml, SistemaArquivoTipoImportacaoEnum.Manual }, StatusDocumentoFiscal = new[] { StatusDocumentoFiscal.Importado, StatusDocumentoFiscal.ImportadoParcialmente } }),
                },
            };

            // The fiscal-period handling matches the billing variant; only the two listed modes
            // add a condition.
            if (parameters.content.PeriodoFiscal == PeriodoFiscalEnum.ApenasMostrarSomentePeriodoFiscal)
            {
                queryComponents.FindByParameters.Add(
                    new PersistenceParameter("CodigoPeriodoFiscal = @periodoFiscal", new { periodoFiscal = content.Data.Referencia }));
            }
            else if (parameters.content.PeriodoFiscal == PeriodoFiscalEnum.PeriodoFiscalNaoEncerrado)
            {
                queryComponents.FindByParameters.Add(new PersistenceParameter("({0} IS NULL OR {0} != @{0})",
                    new { PeriodoFiscal = PeriodoFiscalEnum.PeriodoFiscalEncerrado }));
            }

            // As above, the Produto type filters on the nested product id, and other types filter
            // on the item's company-product reference.
            if (parameters.content.IncludeFilterByProdutoServico)
            {
                queryComponents.FindByParameters.Add(parameters.content.TipoItemEnum == TipoItem.Produto
                    ? new PersistenceParameter("Itens.ProdutoServico._id IN (@{0})",
                        new { ProdutosServicos = resultado.Select(x => x.Referencia).ToArray() })
                    : new PersistenceParameter("Itens.ProdutoServicoEmpresaReferencia IN (@{0})",
                        new { ProdutosServicos = resultado.Select(x => x.Referencia).ToArray() }));
            }

            // Parses the seller reference before it is used as a query parameter.
            if (content.IncludeFilterByVendedor)
            {
                var objVendedorReferencia = HelperObjectId.TryParseReferencia(content.VendedorReferencia);
                queryComponents.FindByParameters.Add(new PersistenceParameter("Itens.VendedorReferencia == @{0}", new { VendedorReferencia = objVendedorReferencia }));
            }

            var vendedorReferencia = content.IncludeFilterByVendedor ? content.VendedorReferencia : string.Empty;

            // The movements are loaded once and shared by all companies below.
            var movimentacoes = this.GetMovimentacaoRepository().GetAll(queryComponents);
            var itensMovimentados = new List<ItemMovimentadoDto>();

            // Each resolved company contributes its own block of rows, labeled with its name and
            // formatted document.
            foreach (var empresa in content.empresasReferencias.ToPessoaObjectId(this.GetPessoaRepository())
                        .Select(x => new {x.Nome, x.CpfCnpjFormatado, x.PessoaReferencia}))
            {
                // The item filter is the same as in the billing variant. Marca comes from
                // converting the item's product to ProdutoHistorico, falling back to "Sem marca
                // definida" when the conversion, the brand or its description is null, so a row's
                // brand is never null.
                var resultadoFatRelQuery = movimentacoes
                    .Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia))
                    .SelectMany(m =>
                        m.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(i => (vendedorReferencia.IsNullOrEmpty() ? !i.Cancelado : i.VendedorReferencia.Equals(HelperObjectId.TryParseReferencia(vendedorReferencia))) &&
                            !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                            i.ProdutoServicoEmpresaReferencia.In(resultado.Select(x => x.Id).ToArray())))
                    .Select(item => new
                    {
                        item.ProdutoServico.CodigoInterno,
                        Descricao = item.ProdutoServico.Descricao,
                        item.Quantidade,
                        item.PrecoUnitario,
                        item.TotalDesconto,
                        item.Total,
                        item.EstoqueMovimentacao,
                        item.TotalOutrasDespesas,
                        Marca = item.ProdutoServico.To<ProdutoHistorico>()?.Marca?.Descricao ?? "Sem marca definida",
                        item.ProdutoServicoEmpresaReferencia,
                        Nome = agruparPorPessoa ? item.Destinatario.Nome : null,
                        CpfCnpjFormatado = agruparPorPessoa ? item.Destinatario.CpfCnpjFormatado : null
                    })
                    .ToList();

                // Nome and CpfCnpjFormatado are keyed as projected. Because both were set to null
                // when agruparPorPessoa is false, recipients still collapse into one row per
                // product in that case.
                var resultadoFatRelQueryGrouped = resultadoFatRelQuery.GroupBy(
                    x => new
                    {
                        x.Descricao, x.CodigoInterno, x.Marca, x.ProdutoServicoEmpresaReferencia,
                        x.Nome,
                        x.CpfCnpjFormatado
                    });

                // The aggregation matches the billing variant: an unweighted average price, summed
                // quantity, discount, other expenses and total, then ProcessarEstoque.
                itensMovimentados.AddRange(resultadoFatRelQueryGrouped.Select(vendasGrupo => new ItemMovimentadoDto()
                {
                    CodigoInterno = vendasGrupo.Key.CodigoInterno,
                    Descricao = vendasGrupo.Key.Descricao,
                    Preco = vendasGrupo.Average(x => x.PrecoUnitario),
                    Quantidade = vendasGrupo.Sum(x => x.Quantidade),
                    Desconto = vendasGrupo.Sum(x => x.TotalDesconto),
                    OutrasDespesas = vendasGrupo.Sum(x => x.TotalOutrasDespesas),
                    Total = vendasGrupo.Sum(x => x.Total),
                    Estoque = vendasGrupo.Select(i => i.EstoqueMovimentacao.ProjectedAsDto()).ToList(),
                    Empresa = empresa.Nome,
                    CnpjEmpresa = empresa.CpfCnpjFormatado,
                    Marca = vendasGrupo.Key.Marca.ToStringEmptyWhenNull(),
                    ProdutoServicoEmpresaReferencia = vendasGrupo.Key.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    NomePessoa = agruparPorPessoa ? vendasGrupo.Key.Nome.ToStringEmptyWhenNull() : "",
                    CpfCnpjPessoa = agruparPorPessoa ? vendasGrupo.Key.CpfCnpjFormatado.ToStringEmptyWhenNull() : ""
                }.ProcessarEstoque()));
            }

            // Rows keep company order first, then the order in which GroupBy first meets each key.
            return itensMovimentados;
        }
    }
}
