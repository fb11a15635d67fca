/*
 * Builds read-only report rows from outgoing movement items (saídas) whose status matches the
 * description of Autorizado. It produces stock reconciliation lines per product or per product and
 * customer, per-company movement and FCP tax summaries, sales per product with margin,
 * consumer-unit service documents and fuel sales with vehicle data. Most public methods start from
 * ListarMovimentacoes, which asks the movement service for items in a date range and document-type
 * set, then filter, group with LINQ and project into DTOs. The stock reports take fallback stock
 * and cost from the company product catalog and pass entry prices from ObterPrecoEntrada and
 * ObterPrecoEntradaView into ItemEstoqueDto.ProcessarEstoque.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CaixaAgg;
using MelriRa.Domain.Main.Aggregates.DocumentosMovimentacaoFiscalAuxiliar.Remessas;
using MelriRa.Domain.Main.Aggregates.ImpostosAgg.Icms;
using MelriRa.Domain.Main.Aggregates.ImpostosAgg.Iss;
using MelriRa.Domain.Main.Aggregates.ImpostosAgg.Wrappers;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Pis;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.ProcessoReferenciadoAgg;
using MelriRa.Domain.Main.Aggregates.SintegraAgg;
using MelriRa.Domain.Main.Aggregates.TributacoesAgg.Wrappers;
using MelriRa.Domain.Main.Services.Itens;
using MelriRa.Domain.Main.Services.SaidaServices.Movimentacao;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces.Contexts;
using MelriRa.Infrastructure.Data.Core.Services;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Stock reconciliation with one row per company product, built from authorized remessa,
        /// NFC-e and NF-e items whose natureza de operação moves physical stock. The grouping and
        /// projection are deferred, so the service lookups inside them run each time the caller
        /// enumerates the result.
        /// </summary>
        public IEnumerable<EstoqueDto> ConsultarItensMovimentacaoSaidaConferenciaEstoque(IEmpresaContext context, DateTime dataInicial, DateTime dataFinal, ConferenciaEstoqueFiltroDto filtro)
        {
            // Loads the whole company product catalog into memory. It is used for the product-line
            // filter and as the stock and cost source when the group's first item is not a
            // Produto, and the casts to ProdutoServicoEmpresa throw InvalidCastException for any
            // other element type.
            var todosProdutos = context.CadastrosContext.ProdutoServicoEmpresaService.ToList();
            var linhasPorProdutoServicoEmpresa = context.CadastrosContext.LinhaProdutoServicoService.SelectAll()
                                                                .SelectMany(x => x.ProdutoServicoMarcar.Where(y => todosProdutos.Any(z => ((ProdutoServicoEmpresa)z).Referencia.Equals(y.ProdutoServicoReferencia))).Select(y => new { x.Descricao, y.ProdutoServicoReferencia }))
                                                                .ToDictionary(k => k.ProdutoServicoReferencia, v => v.Descricao);

            // The status filter is the description text of Autorizado, which is what
            // ListarMovimentacoes forwards to the service.
            string[] statusMovimentacao = new[] { StatusMovimentacao.Autorizado.GetDescription() };

            // Keeps items whose company is found and whose natureza has EstoqueFisico set, with
            // one SelectById call of each service per item. It then groups by company product so
            // each output row is one product; a natureza that is not found makes EstoqueFisico
            // throw NullReferenceException.
            var itensMovimentacao = ListarMovimentacoes(context, dataInicial, dataFinal, TipoMovimentacao.Saida,
                new[] { TipoDocumentoFiscal.Remessa, TipoDocumentoFiscal.NotaFiscalConsumidor, TipoDocumentoFiscal.NotaFiscalEletronica }, filtro, statusMovimentacao)
                                     .Where(x => context.CadastrosContext.EmpresaService.SelectById(x.EmpresaReferencia).IsNotNull() && context.CadastrosContext.NaturezaOperacaoService.SelectById(x.NaturezaOperacaoReferencia).EstoqueFisico)
                                     .GroupBy(g => new { g.ProdutoServicoEmpresaReferencia })
                                     .Select(i =>
                                     {
                                         // The group's first item decides whether the row is a
                                         // product or a service. When it is neither, both
                                         // variables are null and the field reads below throw
                                         // NullReferenceException.
                                         var item = i.FirstOrDefault().Item as Produto;
                                         var itemServico = i.FirstOrDefault().Item as Servico;

                                         // Entry quantity sums Quantidade over items with a
                                         // positive TotalLiquido, read through IItemEntrada. The
                                         // cast throws InvalidCastException for an item that does
                                         // not implement that interface.
                                         var quantidadeEntrada = i.Where(x => ((IItemEntrada)x.Item).TotalLiquido > decimal.Zero).Sum(x => ((IItemEntrada)x.Item).Quantidade);
                                         // Sold quantity uses the same positive-TotalLiquido rule,
                                         // read through IItemSaida.
                                         var quantidadeSaida = i.Where(x => ((IItemSaida)x.Item).TotalLiquido > decimal.Zero).Sum(x => ((IItemSaida)x.Item).Quantidade);

                                         // This empty snapshot is kept when the first item is a
                                         // Produto, so EstoqueAtual and Custo then carry the DTO's
                                         // defaults.
                                         var estoqueAtual = new EstoqueDto();

                                         // For non-Produto items, stock and cost come from the
                                         // catalog entry whose Id equals the group key. First
                                         // throws InvalidOperationException when no entry matches.
                                         if (item.IsNull())
                                             estoqueAtual = ProdutoServicoEmpresaProjection.ProjectedAsDtoEstoque(todosProdutos.First(x => ((ProdutoServicoEmpresa)x).Id.Equals(i.Key.ProdutoServicoEmpresaReferencia)));


                                         // A service keeps its own Estoque value in place of the
                                         // catalog figure.
                                         if (itemServico.IsNotNull())
                                             estoqueAtual.Estoque = itemServico.Estoque;


                                         // Sums PRECO_ULTIMO_MOV rather than line totals, and the
                                         // check below turns this into a per-unit figure. For
                                         // example, values 10 and 14 with quantities 1 and 3 give
                                         // 24 / 4 = 6.
                                         var totalEntrada = i.Where(x => ((IItemEntrada)x.Item).TotalLiquido > decimal.Zero).Sum(x => ((IItemEntrada)x.Item).PRECO_ULTIMO_MOV);
                                         // Total sold value is the sum of TotalLiquido over items
                                         // with a positive TotalLiquido.
                                         var totalSaida = i.Where(x => ((IItemSaida)x.Item).TotalLiquido > decimal.Zero).Sum(x => ((IItemSaida)x.Item).TotalLiquido);

                                         // Stays zero when nothing was sold, which later makes
                                         // precoVenda null.
                                         var precoMedioSaidaView = 0M;

                                         // The division runs only for a positive quantity, which
                                         // avoids DivideByZeroException. After it, totalEntrada
                                         // holds the average and no longer the sum.
                                         if (quantidadeEntrada > decimal.Zero)
                                             totalEntrada = totalEntrada / quantidadeEntrada;

                                         // Average sale price; for example, a total of 300 over 12
                                         // units gives 25.
                                         if (quantidadeSaida > decimal.Zero)
                                             precoMedioSaidaView = totalSaida / quantidadeSaida;


                                         // The cost passed to ProcessarEstoque comes either from
                                         // the catalog snapshot or from the company and code
                                         // lookup in ObterPrecoEntrada.
                                         var precoEntrada = ObterPrecoEntrada(i, estoqueAtual);
                                         // The displayed entry price is the average computed
                                         // above, or the snapshot cost when that average is zero.
                                         var precoEntradaView = ObterPrecoEntradaView(totalEntrada, estoqueAtual);

                                         // Zero becomes null, so the PrecoVenda fallback chain
                                         // below ends at zero instead of using a zero average.
                                         var precoVenda = precoMedioSaidaView == decimal.Zero ? (decimal?)null : precoMedioSaidaView;

                                         // Turnover as a percentage of current stock. For example,
                                         // 30 sold against 120 in stock gives 30 / 120 * 100 = 25.
                                         // It is zero unless both stock and sold quantity are
                                         // positive, which also guards the division.
                                         var giro = estoqueAtual.EstoqueAtual > decimal.Zero && quantidadeSaida > decimal.Zero
                                             ? quantidadeSaida / estoqueAtual.EstoqueAtual * new decimal(100)
                                             : decimal.Zero;

                                         // Descriptive fields come from whichever of Produto or
                                         // Servico is non-null, and Linha is null when the
                                         // reference is not in the line map. PrecoVenda takes the
                                         // first item's PrecoUnitario when that is non-zero, then
                                         // the average sale price, then zero.
                                         var itemEstoque = new ItemEstoqueDto
                                         {
                                             CodigoInterno = item.IsNotNull() ? item.CodigoInterno : itemServico.CodigoInterno,
                                             Descricao = item.IsNotNull() ? item.Descricao : itemServico.Descricao,
                                             Barras = item.IsNotNull() ? item.CodigoBarras : itemServico.CodigoBarras,
                                             Linha = linhasPorProdutoServicoEmpresa.ContainsKey(i.Key.ProdutoServicoEmpresaReferencia) ? linhasPorProdutoServicoEmpresa[i.Key.ProdutoServicoEmpresaReferencia] : null,
                                             Entrada = quantidadeEntrada,
                                             Giro = giro,
                                             PrecoEntrada = precoEntradaView,
                                             PrecoVenda = i.FirstOrDefault().PrecoUnitario != decimal.Zero ? i.FirstOrDefault().PrecoUnitario : precoVenda ?? decimal.Zero,
                                             Saida = quantidadeSaida,
                                             Tipo = item.IsNotNull() ? item.Tipo.ConvertToString() : itemServico.Tipo.ConvertToString()
                                         };
                                         // Hands the stock snapshot and cost to the DTO, which
                                         // derives its remaining stock figures from them.
                                         itemEstoque.ProcessarEstoque(estoqueAtual, precoEntrada);

                                         return itemEstoque;
                                     });



            // Only projects the rows; the whole pipeline above runs when the caller enumerates
            // this sequence.
            return itensMovimentacao.Select(x => EstoqueProjection.ProjectedAsDto(x));
        }

        /// <summary>
        /// Same reconciliation as the per-product report, restricted to Venda items and split into
        /// one row per product and customer, with the customer's name and CPF/CNPJ added.
        /// </summary>
        public IEnumerable<EstoqueDto> ConsultarItensMovimentacaoSaidaConferenciaEstoqueAgrupadoPessoa(IEmpresaContext context, DateTime dataInicial, DateTime dataFinal, ConferenciaEstoqueFiltroDto filtro)
        {
            // Same catalog load and same InvalidCastException rule as in the per-product report.
            var todosProdutos = context.CadastrosContext.ProdutoServicoEmpresaService.ToList();
            // Same reference-to-line map; a reference marked by two lines makes ToDictionary
            // throw.
            var linhasPorProdutoServicoEmpresa = context.CadastrosContext.LinhaProdutoServicoService.SelectAll().SelectMany(x => x.ProdutoServicoMarcar.Where(y => todosProdutos.Any(z => ((ProdutoServicoEmpresa)z).Referencia.Equals(y.ProdutoServicoReferencia))).Select(y => new { x.Descricao, y.ProdutoServicoReferencia }))
                                                                .ToDictionary(k => k.ProdutoServicoReferencia, v => v.Descricao);

            // Only the Autorizado description is requested from the movement service.
            string[] statusMovimentacao = new[] { StatusMovimentacao.Autorizado.GetDescription() };

            // Adds the Venda modality filter and keys groups by product and PessoaHistorico.Id. An
            // item without PessoaHistorico makes the key selector throw NullReferenceException.
            var itensMovimentacao = ListarMovimentacoes(context, dataInicial, dataFinal, TipoMovimentacao.Saida,
                new[] { TipoDocumentoFiscal.Remessa, TipoDocumentoFiscal.NotaFiscalConsumidor, TipoDocumentoFiscal.NotaFiscalEletronica }, filtro, statusMovimentacao)
                .Where(x => context.CadastrosContext.EmpresaService.SelectById(x.EmpresaReferencia).IsNotNull() && context.CadastrosContext.NaturezaOperacaoService.SelectById(x.NaturezaOperacaoReferencia).EstoqueFisico && x.Modalidade == ModalidadeMovimentacao.Venda)
                .GroupBy(g => new { g.ProdutoServicoEmpresaReferencia, g.PessoaHistorico.Id })
                .Select(i =>
                {
                    // The first item of the group decides between the product and service paths,
                    // as in the per-product report.
                    var item = i.FirstOrDefault().Item as Produto;
                    var itemServico = i.FirstOrDefault().Item as Servico;

                    // Entry quantity counts only items with a positive TotalLiquido, read through
                    // IItemEntrada.
                    var quantidadeEntrada = i.Where(x => ((IItemEntrada)x.Item).TotalLiquido > decimal.Zero).Sum(x => ((IItemEntrada)x.Item).Quantidade);
                    // Sold quantity counts only items with a positive TotalLiquido, read through
                    // IItemSaida.
                    var quantidadeSaida = i.Where(x => ((IItemSaida)x.Item).TotalLiquido > decimal.Zero).Sum(x => ((IItemSaida)x.Item).Quantidade);

                    // Stays an empty snapshot when the first item is a Produto.
                    var estoqueAtual = new EstoqueDto();

                    // The catalog lookup throws InvalidOperationException when no entry has the
                    // group's product Id.
                    if (item.IsNull())
                        estoqueAtual = ProdutoServicoEmpresaProjection.ProjectedAsDtoEstoque(todosProdutos.First(x => ((ProdutoServicoEmpresa)x).Id.Equals(i.Key.ProdutoServicoEmpresaReferencia)));

                    // Services overwrite the stock figure with their own Estoque.
                    if (itemServico.IsNotNull())
                        estoqueAtual.Estoque = itemServico.Estoque;

                    // Unlike the per-product report, this sum is not divided by the entry
                    // quantity, so ObterPrecoEntradaView receives the raw sum of PRECO_ULTIMO_MOV.
                    var totalEntrada = i.Where(x => ((IItemEntrada)x.Item).TotalLiquido > decimal.Zero).Sum(x => ((IItemEntrada)x.Item).PRECO_ULTIMO_MOV);
                    // Total sold value for this product and customer pair.
                    var totalSaida = i.Where(x => ((IItemSaida)x.Item).TotalLiquido > decimal.Zero).Sum(x => ((IItemSaida)x.Item).TotalLiquido);


                    // Holds the average sale price only when something was sold.
                    var precoMedioSaidaView = 0M;

                    // Guards the division; for example, 90 over 6 units gives 15.
                    if (quantidadeSaida > decimal.Zero)
                        precoMedioSaidaView = totalSaida / quantidadeSaida;

                    // Cost handed to ProcessarEstoque, resolved the same way as in the per-product
                    // report.
                    var precoEntrada = ObterPrecoEntrada(i, estoqueAtual);
                    // Displays the raw entry sum, or the snapshot cost when that sum is zero.
                    var precoEntradaView = ObterPrecoEntradaView(totalEntrada, estoqueAtual);

                    var precoVenda = precoMedioSaidaView == decimal.Zero ? (decimal?)null : precoMedioSaidaView;

                    // Turnover percentage, zero unless stock and sold quantity are both positive.
                    var giro = estoqueAtual.EstoqueAtual > decimal.Zero && quantidadeSaida > decimal.Zero
                        ? quantidadeSaida / estoqueAtual.EstoqueAtual * new decimal(100)
                        : decimal.Zero;


                    // Falls back to an empty string here, where the per-product report uses null.
                    var linha = linhasPorProdutoServicoEmpresa.ContainsKey(i.Key.ProdutoServicoEmpresaReferencia)
                        ? linhasPorProdutoServicoEmpresa[i.Key.ProdutoServicoEmpresaReferencia]
                        : "";

                    // One PessoaService lookup per group, using the PessoaHistorico Id from the
                    // key. A person who is not found leaves cliente null, and Nome then throws
                    // NullReferenceException.
                    var cliente = context.CadastrosContext.PessoaService.SelectById(i.Key.Id);
                    // PrecoVenda has no fallback to the average here, so a zero unit price on the
                    // first item is shown as zero.
                    var etda = new ItemEstoqueDto
                    {
                        CodigoInterno = item.IsNotNull() ? item.CodigoInterno : itemServico.CodigoInterno,
                        Descricao = item.IsNotNull() ? item.Descricao : itemServico.Descricao,
                        Barras = item.IsNotNull() ? item.CodigoBarras : itemServico.CodigoBarras,
                        Linha = linha,
                        Entrada = quantidadeEntrada,
                        Giro = giro,
                        PrecoEntrada = precoEntradaView,
                        // preço venda como unitário, xml saiu com outro preço e gerou relatório distorcido
                        PrecoVenda = i.FirstOrDefault().PrecoUnitario,
                        Saida = quantidadeSaida,
                        Tipo = item.IsNotNull() ? item.Tipo.ConvertToString() : itemServico.Tipo.ConvertToString(),
                        NomePessoa = cliente.Nome,
                        CpfCnpjPessoa = cliente.CpfCnpjFormatado,
                    };

                    // Stock fields of the row are derived from the snapshot and cost, as in the
                    // per-product report.
                    etda.ProcessarEstoque(estoqueAtual, precoEntrada);

                    return etda;
                });


            // Deferred projection; the lookups above repeat on every enumeration.
            return itensMovimentacao.Select(x => EstoqueProjection.ProjectedAsDto(x));
        }

        /// <summary>
        /// Per-company summary of items, grouped by code, description and unit price, for the
        /// movement type chosen in the filter.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ConsultarItensMovimentados(IEmpresaContext context, DateTime dataInicial, DateTime dataFinal, FiltroItensMovimentados filtro)
        {
            // At least one product/service condition is required; an empty list aborts with a
            // user-facing OperationCanceledException before any query.
            if (filtro.CondicionadorProdutoServicoFiltrar.Count == 0)
                throw new OperationCanceledException("Informe ao menos um tipo de produto/serviço para que seja possível montar o relatório!");

            var resultado = new List<ItemMovimentadoDto>();

            var empresas = filtro.EmpresaExportarReferencia.ToList();
            // Uses the selected companies by Id, or every company when none is selected.
            var empresasResultado = filtro.EmpresaExportarReferencia.IsNotNullOrEmpty()
                ? context.CadastrosContext.EmpresaService.SelectByIn(x => x.Id, empresas).ToList()
                : context.CadastrosContext.EmpresaService.SelectAll().ToList();

            // Only the Autorizado description is passed to the service.
            string[] statusMovimentacao = new[] { StatusMovimentacao.Autorizado.GetDescription() };

            // Movements are fetched once for all companies and materialized, so each company
            // iteration filters the same in-memory list.
            var movimentacoes = ListarMovimentacoes(context, dataInicial, dataFinal, filtro.TipoMovimentacao,
                new[] { TipoDocumentoFiscal.Remessa, TipoDocumentoFiscal.NotaFiscalConsumidor, TipoDocumentoFiscal.NotaFiscalEletronica }, filtro, statusMovimentacao)
                .ToList();

            // Movements are matched on the company's PessoaReferencia, not its Id.
            foreach (var empresa in empresasResultado.Select(x => new { x.Nome, x.CpfCnpjFormatado, x.PessoaReferencia }))
            {
                // Grouping on unit price splits one product sold at two prices into two rows. For
                // example, code A sold at 5.00 in quantities 3 and 4 becomes one row with quantity
                // 7, while a sale at 5.50 gets its own row. Each row also keeps every movement's
                // stock projection, and the element produced is what ProcessarEstoque returns.
                var itensMovimentados = movimentacoes
                    .Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia))
                    .Select(x => new
                    {
                        CodigoInterno = ((IItemSaida)x.Item).ProdutoServico.CodigoInterno,
                        Descricao = ((IItemSaida)x.Item).ProdutoServico.Descricao,
                        PrecoUnitario = x.PrecoUnitario,
                        Quantidade = ((IItemSaida)x.Item).Quantidade,
                        TotalDesconto = ((IItemSaida)x.Item).TotalDesconto,
                        TotalOutrasDespesas = ((IItemSaida)x.Item).TotalOutrasDespesas,
                        EstoqueMovimentacao = x.EstoqueMovimentacao,
                        Total = ((IItemSaida)x.Item).TotalLiquido
                    })
                    .GroupBy(g => new { g.CodigoInterno, g.Descricao, g.PrecoUnitario })
                    .Select(arg => new ItemMovimentadoDto
                    {
                        CodigoInterno = arg.Key.CodigoInterno,
                        Descricao = arg.Key.Descricao,
                        Preco = arg.Key.PrecoUnitario,
                        Quantidade = arg.Sum(x => x.Quantidade),
                        Desconto = arg.Sum(x => x.TotalDesconto),
                        OutrasDespesas = arg.Sum(x => x.TotalOutrasDespesas),
                        Total = arg.Sum(x => x.Total),
                        Estoque = arg.Select(i => EstoqueProjection.ProjectedAsDto(i.EstoqueMovimentacao)).ToList(),
                        Empresa = empresa.Nome,
                        CnpjEmpresa = empresa.CpfCnpjFormatado
                    }.ProcessarEstoque());

                // AddRange enumerates the query at once, so it runs with this iteration's company.
                resultado.AddRange(itensMovimentados);
            }

            return resultado;
        }

        /// <summary>
        /// FCP summary per company, one row per code, description, document number, CFOP and FCP
        /// percentage, with summed totals, FCP base, FCP value and ICMS.
        /// </summary>
        public IEnumerable<ItemMovimentadoTributacaoFcpDto> ConsultarItensMovimentadosTributacaoFcp(IEmpresaContext context,
            DateTime dataInicial, DateTime dataFinal, FiltroItensMovimentados filtro)
        {
            // Rows from all companies collect here before the final sort.
            var resultado = new List<ItemMovimentadoTributacaoFcpDto>();

            //Zerando busca inicial de Natureza referencia caso busque por mais naturezas
            filtro.NaturezaOperacaoReferencia = new ObjectId();

            var empresas = filtro.EmpresaExportarReferencia.ToList();
            // Uses the selected companies by Id, or every company when none is selected.
            var empresasResultado = filtro.EmpresaExportarReferencia.IsNotNullOrEmpty()
                ? context.CadastrosContext.EmpresaService.SelectByIn(x => x.Id, empresas).ToList()
                : context.CadastrosContext.EmpresaService.SelectAll().ToList();

            // With no companies found, an empty list is returned without querying movements.
            if (empresasResultado.IsNullOrEmpty())
                return new List<ItemMovimentadoTributacaoFcpDto>();

            // Only the Autorizado description is requested.
            string[] statusMovimentacao = new[] { StatusMovimentacao.Autorizado.GetDescription() };

            // Null company entries are skipped. The movement query runs once per company here, not
            // once overall.
            foreach (var empresa in empresasResultado.Where(x => x.NotNull()).Select(x => new { x.Nome, x.CpfCnpjFormatado, x.PessoaReferencia }))
            {
                // Reads TributacaoIcms, which ListarMovimentacoes loads through its join list.
                // Grouping includes the document number, so the same product appears once per
                // document and CFOP.
                var itensMovimentacao = ListarMovimentacoes(context, dataInicial, dataFinal, filtro.TipoMovimentacao,
                        new[] { TipoDocumentoFiscal.Remessa, TipoDocumentoFiscal.NotaFiscalConsumidor, TipoDocumentoFiscal.NotaFiscalEletronica }, filtro, statusMovimentacao)
                    .Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia))
                    .Select(p => new
                    {
                        CodigoInterno = (p as MovimentacaoDadosComuns).Item.ProdutoServicoEmpresa.ProdutoServico.CodigoInterno,
                        Descricao = ((MovimentacaoDadosComuns)p).Item.Descricao,
                        NumeroMovimentacao = p.Numero,
                        Cfop = p.Cfop,
                        PercentualFcp = p.TributacaoIcms.PercentualFcp,
                        Total = ((IItemSaida)p.Item).TotalLiquido,
                        ValorFcp = p.ValorFcp,
                        BaseCalculoFcp = p.BaseCalculoFcp,
                        ValorIcms = p.ValorIcms
                    })
                    .GroupBy(g => new { g.CodigoInterno, g.Descricao, g.NumeroMovimentacao, g.Cfop, g.PercentualFcp })
                    .Select(arg => new ItemMovimentadoTributacaoFcpDto
                    {
                        Empresa = empresa.Nome,
                        CnpjEmpresa = empresa.CpfCnpjFormatado,

                        CodigoInterno = arg.Key.CodigoInterno,
                        Descricao = arg.Key.Descricao,
                        NumeroMovimentacao = arg.Key.NumeroMovimentacao,
                        Cfop = arg.Key.Cfop,

                        Total = arg.Sum(x => x.Total),

                        PercentualFcp = arg.Key.PercentualFcp,
                        ValorFcp = arg.Sum(x => x.ValorFcp),
                        BaseCalculoFcp = arg.Sum(x => x.BaseCalculoFcp),
                        ValorIcms = arg.Sum(x => x.ValorIcms)
                    });

                // AddRange enumerates immediately, binding this iteration's company.
                resultado.AddRange(itensMovimentacao);
            }

            // Sorts across companies by code, then CFOP. OrderBy is stable, so ties keep the
            // company order of the loop.
            return resultado.OrderBy(x => x.CodigoInterno).ThenBy(x => x.Cfop);
        }

        /// <summary>
        /// Sales per product for one company and internal seller, with cost, profit and profit
        /// percentage taken from the catalog cost.
        /// </summary>
        public IEnumerable<VendasPorProdutoDto> ConsultarVendasPorProduto(IEmpresaContext context, DateTime dataInicial, DateTime dataFinal, FiltroVendaPorProdutoDto filtro)
        {
            // Only context is checked; a null filtro throws NullReferenceException on the next
            // line.
            if (context.IsNull())
                throw new ArgumentNullException("context", "Contexto inválido");

            var result = new List<VendasPorProdutoDto>();
            var vendedorReferencia = filtro.VendedorReferencia;
            // A company that is not found leaves empresa null, and the Where below then throws
            // NullReferenceException.
            var empresa = context.CadastrosContext.EmpresaService.SelectById(filtro.EmpresaReferencia);

            string[] statusMovimentacao = new[] { StatusMovimentacao.Autorizado.GetDescription() };

            // Uses the NFC-e, NF-e and Modelo1 listing, matching company, internal seller and,
            // unless the filter's natureza is ObjectId.Empty, the natureza de operação.
            var movimentacoes = ListarMovimentacaoSaidaComDadosDoVeiculo(context, dataInicial, dataFinal, filtro.TipoMovimentacao, statusMovimentacao)
                .Where(movimentacao => movimentacao.EmpresaReferencia.Equals(empresa.PessoaReferencia)
                                        && movimentacao.CondicionadorVenda.VendedorInterno.Equals(vendedorReferencia)
                                        && (filtro.NaturezaOperacaoReferencia == ObjectId.Empty || movimentacao.NaturezaOperacaoReferencia.Equals(filtro.NaturezaOperacaoReferencia)))
                .ToList();

            // Flattens each movement's Itens cast with as to ProdutoComposto, so a non-composite
            // item becomes null and throws in the key selector. Barras comes from the movement's
            // own Item.Codigo.
            var movimentacoesPorProduto = movimentacoes.SelectMany(m => m.Itens, (m, i) => new { movimentacao = m, item = i as ProdutoComposto })
                                                       .GroupBy(g => new
                                                       {
                                                           g.item.ProdutoServicoEmpresaReferencia,
                                                           g.item.ProdutoServico.CodigoInterno,
                                                           g.item.ProdutoServico.Descricao,
                                                           g.item.PrecoUnitario,
                                                           Barras = g.movimentacao.Item.Codigo
                                                       }).ToList();

            // Loads the whole company product catalog with ProdutoServico included, used for the
            // cost lookup.
            var produtos = context.CadastrosContext.ProdutoEmpresaService.SelectAllIncluding(x => x.ProdutoServico).ToList();

            // Per group, sums the quantity and TotalLiquido of the composite items.
            var totalVendas = movimentacoesPorProduto.Select(g => new
            {
                g.Key.Descricao,
                g.Key.CodigoInterno,
                g.Key.Barras,
                g.Key.PrecoUnitario,
                Quantidade = g.Sum(x => ((ProdutoComposto)x.item).Quantidade),
                TotalVenda = g.Sum(x => ((ProdutoComposto)x.item).TotalLiquido)
            });

            // The catalog product is the first one with the same internal code; no match makes
            // produto null and Custo throws. For example, cost 8, quantity 10 and total 100 give
            // Lucro 100 - 80 = 20 and PercentualLucro 100 / 80 * 100 - 100 = 25. A positive cost
            // with zero quantity throws DivideByZeroException.
            var vendas = from g in totalVendas
                         let produto = produtos.FirstOrDefault(x => x.ProdutoServico.CodigoInterno.Equals(g.CodigoInterno))
                         let precoEntrada = produto.Custo
                         select new VendasPorProdutoDto
                         {
                             // Preco carries the catalog cost, while Venda carries the grouped
                             // unit price.
                             Descricao = g.Descricao,
                             Quantidade = g.Quantidade,
                             CodigoInterno = g.CodigoInterno,
                             CodigoBarras = g.Barras,
                             Preco = precoEntrada,
                             Venda = g.PrecoUnitario,
                             Lucro = g.TotalVenda - precoEntrada * g.Quantidade,
                             PercentualLucro = precoEntrada > decimal.Zero ? g.TotalVenda / (precoEntrada * g.Quantidade) * 100 - 100 : decimal.Zero,
                             TotalVenda = g.TotalVenda,
                             CnpjEmpresa = empresa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                             NomeEmpresa = empresa.Nome.ToStringEmptyWhenNull()
                         };

            result.AddRange(vendas);

            // Highest sales total first.
            return result.OrderByDescending(x => x.TotalVenda);
        }

        /// <summary>
        /// Returns authorized, non-cancelled service-order auxiliary documents finished in the
        /// period, optionally limited to one consumer unit, that are linked to at least one
        /// authorized outgoing Produto item.
        /// </summary>
        public IEnumerable<DocumentoAuxiliarVendaOrdemServico> ConsultarMovimentacaoPorConsumoUnidadeConsumidora(IEmpresaContext context,
            DateTime dataInicial, DateTime dataFinal, ObjectId referenciaUnidadeConsumidora)
        {
            // Keeps documents whose DataHoraTermino falls from the start of dataInicial to the end
            // of dataFinal (ToFinalDia).
            var docsAuxiliarOperacaoOrdemServico = ConsultarMovimentacaoDocumentoAuxiliarOperacaoOrdemServico(context, dataInicial, dataFinal)
                                                   .Where(x => x.DataHoraTermino >= dataInicial.Date && x.DataHoraTermino <= dataFinal.ToFinalDia())
                                                   .ToList();

            var docsAuxiliarOperacaoOrdemServicoReferencia =
                docsAuxiliarOperacaoOrdemServico.Select(docAuxiliarVenda => docAuxiliarVenda.Referencia).ToList();

            var result = new List<DocumentoAuxiliarVendaOrdemServico>();
            // Reloads the documents through the service, passing the reference list wrapped as the
            // single element of an object array.
            var documentosAuxiliaresVendas = context.MovimentacoesContext.DocumentoAuxiliarVendaOrdemServicoService.SelectById(new object[] { docsAuxiliarOperacaoOrdemServicoReferencia }).ToList();

            // A unit filter applies only for a non-empty reference and only when that unit is
            // found; otherwise documents are not limited by unit.
            if (referenciaUnidadeConsumidora.IsNotNull() && (!referenciaUnidadeConsumidora.Equals(ObjectId.Empty)))
            {
                var unidadesConsumidoras = context.AuxiliaresContext.UnidadeConsumidoraService.SelectByIn(x => x.Referencia, new List<object> { referenciaUnidadeConsumidora }).ToList();
                var itemReferenciaUnidadeConsumidora = unidadesConsumidoras.FirstOrDefault(x => x.Referencia.Equals(referenciaUnidadeConsumidora));
                if (itemReferenciaUnidadeConsumidora.NotNull())
                {
                    // PLINQ without AsOrdered does not keep document order, so result order can
                    // vary between runs.
                    documentosAuxiliaresVendas = documentosAuxiliaresVendas.AsParallel()
                    .Where(
                        x =>
                        x.UnidadeConsumidoraReferencia == referenciaUnidadeConsumidora 
                        && !x.Movimentacao.SituacaoMovimentacao.Equals(SituacaoMovimentacao.Cancelada) ).ToList();
                }
            }
            else
            {
                documentosAuxiliaresVendas = documentosAuxiliaresVendas.ToList();
            }
            // Cancelled documents are removed in every branch.
            documentosAuxiliaresVendas = documentosAuxiliaresVendas.Where(x => !x.Movimentacao.SituacaoMovimentacao.Equals(SituacaoMovimentacao.Cancelada)).ToList();
            
            // References of all catalog entries whose type is Produto.
            var produtoReferencia = context.CadastrosContext.ProdutoServicoService.SelectAll().Where(x => x.Tipo.Equals(TipoProdutoServico.Produto)).Select(c => c.Referencia).ToList();
            // Loads authorized outgoing items of auxiliary, NFC-e, NF-e and Modelo1 documents,
            // with no duplicate exclusion because the list is empty, keeping those of Produto
            // references.
            var itensEnergia = ConsultarMovimentacao(context, dataInicial, dataFinal, TipoMovimentacao.Saida, new List<long>(), StatusMovimentacao.Autorizado)
                               .Where(x => produtoReferencia.Contains(((ProdutoComposto)x.Item).ProdutoServicoReferencia)).ToList();


            // A document is kept when any loaded item belongs to one of its associated movements;
            // each document scans the whole item list.
            foreach (var documentoAuxilairVenda in documentosAuxiliaresVendas)
            {
                var listaMovimentacaoPorUnidadeId = itensEnergia.Where(x => documentoAuxilairVenda.MovimentacoesAssociadasReferencia.Contains(((ProdutoComposto)x.Item).MovimentacaoReferencia));
                if (listaMovimentacaoPorUnidadeId.IsNotNullOrEmpty())
                    result.Add(documentoAuxilairVenda);
            }

            return result;
        }

        /// <summary>
        /// Lists fuel items with the plate and mileage parsed from the vehicle identification text
        /// of each movement.
        /// </summary>
        public IEnumerable<MovimentacaoComDadosDoVeiculoDto> ObterDadosMovimentacaoComDadosDoVeiculo(IEmpresaContext context, DateTime dataInicial, DateTime dataFinal, FiltroDadosMovimentacaoComDadosDoVeiculo filtro)
        {
            if (context == null)
                throw new ArgumentNullException("context", "Contexto inválido");

            string[] statusMovimentacao = new[] { StatusMovimentacao.Autorizado.GetDescription() };

            // Groups by Identificacao1 of the last vehicle object of the movement; movements
            // without one get a null key and are dropped.
            var itensMovimentacao = ListarMovimentacoes(context, dataInicial, dataFinal, TipoMovimentacao.Saida, new[] { TipoDocumentoFiscal.NotaFiscalConsumidor, TipoDocumentoFiscal.NotaFiscalEletronica, TipoDocumentoFiscal.Remessa }, filtro, statusMovimentacao)
                                   .GroupBy(g => g.ObjetoMovimentacao != null && g.ObjetoMovimentacao.ObjetosVenda.IsNotNullOrEmpty() ? g.ObjetoMovimentacao.ObjetosVenda.LastOrDefault()?.Identificacao1 : null)
                                   .Where(x => x.Key.IsNotNull())
                                   .Select(i =>
                                   {
                                       // The identification text is split on commas into labelled
                                       // parts.
                                       var dados = i.Key.Split(',').ToArray();

                                       if (dados.IsNullOrEmpty())
                                           return null;

                                       // Keeps IItemSaidaCombustivel items whose product is
                                       // Combustivel; the cast to Produto throws for a
                                       // non-Produto. For example, a key
                                       // "Placa:X,Quilometragem:150" gives Placa "Placa:X", with
                                       // the label kept, and Quilometragem "150", the text after
                                       // the last colon.
                                       return i.SelectMany(movimentacao => movimentacao.Itens.Where(y => y is IItemSaidaCombustivel && ((Produto)((IItemSaidaCombustivel)y).ProdutoServico).TipoProduto == TipoProduto.Combustivel)
                                                                                   .Select(y => new MovimentacaoComDadosDoVeiculoDto
                                                                                   {
                                                                                       Data = movimentacao.DataHoraEmissao,
                                                                                       Numero = movimentacao.Numero,

                                                                                       Placa = dados.Any(x => x.Contains(@"Placa")) ? dados.FirstOrDefault(x => x.Contains(@"Placa")) : string.Empty,
                                                                                       Quilometragem = dados.Any(x => x.Contains(@"Quilometragem")) ? dados.FirstOrDefault(x => x.Contains(@"Quilometragem"))?.Split(':').LastOrDefault() : null,

                                                                                       DescricaoItem = ((IItemSaidaCombustivel)y).ProdutoServico.Descricao,
                                                                                       Quantidade = ((IItemSaidaCombustivel)y).Quantidade,
                                                                                       TotalItem = ((IItemSaidaCombustivel)y).TotalLiquido,
                                                                                   })).ToList();
                                   }).ToList();

            // Flattens the per-key lists into one sequence.
            return itensMovimentacao.SelectMany(x => x);
        }

        #region Private Methods

        /// <summary>
        /// Shared query for most reports: items in the period for the given movement and document
        /// types and status descriptions, with the ICMS taxation, composite tax, duplicates,
        /// objects and person history joined. The filter only reaches Ordenar, so its fields do not
        /// narrow this query.
        /// </summary>
        private IEnumerable<MovimentacaoSaida> ListarMovimentacoes(IEmpresaContext context, DateTime dataInicial, DateTime dataFinal,
                                                                       TipoMovimentacao tipoMovimentacao, TipoDocumentoFiscal[] tipoDocumentoFiscal, FiltroItensMovimentados filtro, params string[] statusMovimentacao)
        {
            var resultado = context.MovimentacoesContext.MovimentacaoSaidaService.ListarItemMovimentacaoSaidaPorPeriodo(dataInicial, dataFinal, tipoMovimentacao,
                                                              tipoDocumentoFiscal, ordenarPor: null, statusMovimentacao: statusMovimentacao,
                                                              join: new Func<MovimentacaoSaida, object>[]
                                                              {
                                                                  x => x.TributacaoIcms,
                                                                  x => x.ImpostoComposto,
                                                                  x => x.DuplicataCollection,
                                                                  x => x.ObjetosMovimentacao,
                                                                  x => x.PessoaHistorico
                                                              })
                                    .ToList();

            // The list is materialized before Ordenar receives it.
            return Ordenar(resultado, filtro);
        }

        /// <summary>
        /// Listing used by the sales-per-product report, covering NFC-e, NF-e and Modelo1 with only
        /// PessoaHistorico joined.
        /// </summary>
        private IEnumerable<MovimentacaoSaidaComDadosDoVeiculo> ListarMovimentacaoSaidaComDadosDoVeiculo(IEmpresaContext context, DateTime dataInicial,
                                                                                                                DateTime dataFinal, TipoMovimentacao tipoMovimentacao, params string[] statusMovimentacao) =>
            context.MovimentacoesContext.MovimentacaoSaidaService.ListarItemMovimentacaoSaidaPorPeriodo(dataInicial, dataFinal, tipoMovimentacao, TipoDocumentoFiscal.NotaFiscalConsumidor,
                TipoDocumentoFiscal.NotaFiscalEletronica, TipoDocumentoFiscal.NotaFiscalModelo1, ordenarPor: null, statusMovimentacao: statusMovimentacao, join: new Func<MovimentacaoSaida, object>[]
                {
                    x => x.PessoaHistorico
                })
                .ToList();

        /// <summary>
        /// Lists outgoing items of a single status, excluding those whose ChaveProcesso is in the
        /// duplicate list (an empty list excludes none) and those without PessoaHistorico.
        /// </summary>
        private IEnumerable<MovimentacaoSaida> ConsultarMovimentacao(IEmpresaContext context, DateTime dataInicial, DateTime dataFinal,
                                                             TipoMovimentacao tipoMovimentacao, ICollection<long> consumidordorDuplicidade, StatusMovimentacao statusMovimentacao)
        {
            var resultado = context.MovimentacoesContext.MovimentacaoSaidaService.ListarItemMovimentacaoSaidaPorPeriodo(dataInicial, dataFinal, tipoMovimentacao, TipoDocumentoFiscal.DocumentoAuxiliar,
                TipoDocumentoFiscal.NotaFiscalConsumidor, TipoDocumentoFiscal.NotaFiscalEletronica, TipoDocumentoFiscal.NotaFiscalModelo1,
                ordenarPor: null, statusMovimentacao: statusMovimentacao.GetDescription(), join: new Func<MovimentacaoSaida, object>[]
                {
                    x => x.WrapperChaveProcesso,
                    z => z.ItensNotInclude,
                    t => t.PessoaHistorico
                })
                .Where(x => consumidordorDuplicidade.IsNullOrEmpty() || !consumidordorDuplicidade.Contains(x.WrapperChaveProcesso.ChaveProcesso))
                .Where(z => z.PessoaHistorico.IsNotNull())
                .ToList();

            return resultado;
        }

        /// <summary>
        /// Auxiliary service-order documents with the Autorizado description, limited to those
        /// finished between the start of dataInicial and the end of dataFinal.
        /// </summary>
        private IEnumerable<DocumentoAuxiliarVendaOrdemServico> ConsultarMovimentacaoDocumentoAuxiliarOperacaoOrdemServico(IEmpresaContext context, DateTime dataInicial, DateTime dataFinal)
        {
            return context.MovimentacoesContext.DocumentoAuxiliarVendaOrdemServicoService
                .ListarDocumentoAuxiliarVendaOrdemServicoPorPeriodo(dataInicial, dataFinal,
                ordenarPor: null, statusMovimentacao: StatusMovimentacao.Autorizado.GetDescription())
                .Where(x => x.DataHoraTermino >= dataInicial.Date && x.DataHoraTermino <= dataFinal.ToFinalDia())
                .ToList();
        }

        /// <summary>
        /// Returns the sequence unchanged, ignoring the filter.
        /// </summary>
        private static IEnumerable<MovimentacaoSaida> Ordenar(IEnumerable<MovimentacaoSaida> resultado, FiltroItensMovimentados filtro)
        {
            return resultado;
        }

        /// <summary>
        /// Callers pass groups with anonymous keys, which IGrouping accepts because it is covariant
        /// in its key. When any item lacks a company product reference, the snapshot cost is
        /// returned. Otherwise the first item's company and internal code select an average entry
        /// price, combined by DefaultIfNull with the snapshot cost and zero, and Convert.ToInt32
        /// throws if the company reference does not convert to an int.
        /// </summary>
        private decimal ObterPrecoEntrada(IGrouping<object, MovimentacaoSaida> produtos, EstoqueDto estoqueAtual)
        {
            var produtosSemPrecoEntrada = produtos.All(x => x.ProdutoServicoEmpresaReferencia.IsNotNull());

            var precoEntrada = estoqueAtual.Custo;

            if (!produtosSemPrecoEntrada)
                return precoEntrada;

            decimal precoMedioEntrada = ObterPrecoEntrada(Convert.ToInt32(((ProdutoServicoEmpresa)produtos.First().ProdutoServicoEmpresa).Empresa.Referencia), ((ProdutoServicoEmpresa)produtos.First().ProdutoServicoEmpresa).ProdutoServico.CodigoInterno);

            var result = precoMedioEntrada.DefaultIfNull(precoEntrada, decimal.Zero);

            return result;
        }

        /// <summary>
        /// A zero entry figure falls back to the snapshot cost; for example, 0 shows the cost 12.5,
        /// while 7.2 is shown as is.
        /// </summary>
        private decimal ObterPrecoEntradaView(decimal totalEntrada, EstoqueDto estoqueAtual)
            => totalEntrada == decimal.Zero ? estoqueAtual.Custo : totalEntrada;

        #endregion
    }
}
