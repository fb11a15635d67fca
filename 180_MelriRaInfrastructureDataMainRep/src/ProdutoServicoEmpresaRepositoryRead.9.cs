/*
 * Builds a profit ABC-curve report for product subgroups over a date range. A single LINQ pipeline
 * fetches movements from MongoDB by date. It then narrows them in memory by period and company and
 * joins each fiscal item to its company product, product, optional subgroup and price. Quantity,
 * sales, cost and profit are summed per subgroup description. The groups, ordered by profit, then
 * get each one's share of total profit and a running cumulative share forced to end at exactly 100
 * before CurvaAbc.Classificar receives them.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Crosscutting.Dto.Relatorios;
    using MelriRa.Infrastructure.Data.Core;
    using Domain.Main.Aggregates.CadastrosAgg.Grupos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Domain.Main.Aggregates.MovimentacoesAgg;
    using Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MongoDB.Driver;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Interfaces;
    using MongoDB.Bson;
    using MongoDB.Bson.Serialization;

    /// <summary>
    /// Repository Read de <see cref="Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa"/>.
    /// </summary>
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        /// <summary>
        /// dataInicial sets the lower date bound and, when not consolidated, the PeriodoApurador
        /// every movement must match. consolidado drops that period check and the company filter,
        /// so products of every company count.
        /// </summary>
        public IEnumerable<GrupoCurvaAbcDto> ObterGruposCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // Only the date filter reaches MongoDB: purchase notes are dated by
            // DataHoraEntradaSaida and other movements by DataHoraEmissao, both from midnight of
            // dataInicial to HelperDate.ToFinalDia(dataFinal). The rest runs in memory over
            // collections read whole. Because && binds tighter than ||, a consolidated run keeps
            // purchase notes. Items must move both stock and finance and not be cancelled. The
            // subgroup join is a left join, labelled "Sem grupo informado" when absent. The price
            // join is inner, so an item without a matching price is dropped. Cost is quantity
            // times Custo.Valor, or 0 without a cost.
            var produtos = this.GetCollection<Movimentacao>().Find(x =>
                    (x is NotaFiscalCompra &&
                     ((NotaFiscalCompra)x).DataHoraEntradaSaida >= dataInicial.Date &&
                     ((NotaFiscalCompra)x).DataHoraEntradaSaida <= HelperDate.ToFinalDia(dataFinal))
                    ||
                    ((!(x is NotaFiscalCompra)) &&
                     x.DataHoraEmissao >= dataInicial.Date &&
                     x.DataHoraEmissao <= HelperDate.ToFinalDia(dataFinal)))
                    .ToEnumerable().Where(movimentacao =>
                    consolidado || (!(movimentacao is NotaFiscalCompra)) &&
                    movimentacao.PeriodoApurador == dataInicial.ToPeriodoApurador())
                    .SelectMany(movimentacao => movimentacao.Itens.OfType<IItemDocumentoFiscal>(), (movimentacao, item) => new { movimentacao, item })
                    .Where(a => a.item.OperacaoFiscal.MovimentaEstoque && a.item.OperacaoFiscal.MovimentaFinanceiro && !a.item.Cancelado)
                    .Join(this.Collection.AsQueryable().ToEnumerable().OfType<ProdutoEmpresa>(),
                        a => a.item.ProdutoServicoEmpresaReferencia,
                        produtoEmpresa => produtoEmpresa.Id,
                        (a, produtoEmpresa) => new { a, produtoEmpresa })
                     .Where(x => consolidado || x.produtoEmpresa.EmpresaReferencia == usuarioIdentity.EmpresaReferencia)
                    .Join(
                        this.GetCollection<ProdutoServico>().AsQueryable().ToEnumerable().OfType<Produto>(),
                        a => a.produtoEmpresa.ProdutoServicoReferencia,
                        produto => produto.Id,
                        (a, produto) => new { a, produto })
                    .GroupJoin(
                        this.GetCollection<SubGrupo>().AsQueryable().ToEnumerable().OfType<SubGrupo>(),
                        a => a.produto.SubGrupoReferencia,
                        subGrupo => subGrupo.Id,
                        (a, produtoSubGrupo) => new { a, produtoSubGrupo })
                    .SelectMany(
                        a => a.produtoSubGrupo.DefaultIfEmpty(),
                        (a, subgrupo) => new { a, subgrupo })
                    .Join(
                        this.GetCollection<Preco>().AsQueryable().ToEnumerable(),
                        a => a.a.a.a.produtoEmpresa.PrecoReferencia,
                        preco => preco.Id,
                        (a, preco) => new { a, preco })
                    .Select(a => new
                    {
                        a,
                        totalCusto = a.a.a.a.a.a.item.Quantidade * (a.preco.Custo?.Valor ?? 0M)
                    })
                    .Select(x => new
                    {
                        x.a.a.a.a.a.produtoEmpresa.EstoqueReferencia,
                        Quantidade = x.a.a.a.a.a.a.item.Quantidade,
                        Total = x.a.a.a.a.a.a.item.Total,
                        TotalCusto = x.totalCusto,
                        TotalLucro = x.a.a.a.a.a.a.item.Total - x.totalCusto,
                        SubGrupo = x.a.a.subgrupo?.Descricao ?? "Sem grupo informado",
                    })
                    .GroupBy(produto => produto.SubGrupo)
                    .Select(produtoGroup => new
                    {
                        produtoGroup,
                        produtoSelecionado = produtoGroup.First(p => p.SubGrupo == produtoGroup.Key)
                    })
                    .Select(a => new GrupoCurvaAbcDto
                    {
                        QuantidadeVendida = a.produtoGroup.Where(p => p.SubGrupo == a.produtoSelecionado.SubGrupo).Sum(p => p.Quantidade),
                        TotalVenda = a.produtoGroup.Where(p => p.SubGrupo == a.produtoSelecionado.SubGrupo).Sum(p => p.Total),
                        TotalCusto = a.produtoGroup.Where(p => p.SubGrupo == a.produtoSelecionado.SubGrupo).Sum(p => p.TotalCusto),
                        TotalLucro = a.produtoGroup.Where(p => p.SubGrupo == a.produtoSelecionado.SubGrupo).Sum(p => p.TotalLucro),
                        Subgrupo = a.produtoSelecionado.SubGrupo,
                    })
                    .OrderByDescending(p => p.TotalLucro);

            var grupocurvaabc = new List<GrupoCurvaAbcDto>();

            try
            {
                // The query executes here, and groups arrive sorted by TotalLucro, highest first,
                // which the running percentage below follows.
                var produtosGroup = produtos.ToList();
                if (!produtosGroup.Any())
                {
                    // An empty result returns at once, without passing through
                    // CurvaAbc.Classificar.
                    return produtosGroup;
                }

                // If this sum is zero, the division below throws DivideByZeroException, which the
                // catch logs and rethrows.
                var totalLucro = produtosGroup.Sum(produto => produto.TotalLucro);

                decimal percentualAcumulado = 0M;

                foreach (var produto in produtosGroup)
                {
                    // Each share is rounded to two places before joining the running total;
                    // profits of 50, 30 and 20 give 50, 30 and 20 percent and cumulative values of
                    // 50, 80 and 100.
                    produto.PercentualLucro = HelperDecimal.ArredondarParaDuasCasasDecimais((produto.TotalLucro / totalLucro) * 100);
                    percentualAcumulado += produto.PercentualLucro;
                    produto.PercentualAcumulado = percentualAcumulado;
                }

                // Rounding can leave the cumulative total off 100: three groups with equal profit
                // get 33.33 each and end at 99.99.
                if (percentualAcumulado != 100)
                {
                    // This is the first group whose running total equals the final sum, here the
                    // third, and it is never null because the last group always matches. It
                    // absorbs the difference in both fields, becoming 33.34 and 100.00.
                    var produtoMaiorVigencia = produtosGroup.FirstOrDefault(produto => produto.PercentualAcumulado == percentualAcumulado);
                    produtoMaiorVigencia.PercentualAcumulado = produtoMaiorVigencia.PercentualAcumulado + (100 - percentualAcumulado);
                    produtoMaiorVigencia.PercentualLucro = produtoMaiorVigencia.PercentualLucro + (100 - percentualAcumulado);
                }

                grupocurvaabc.AddRange(produtosGroup);
            }
            catch (Exception e)
            {
                // Writes the exception to the console, then rethrows it with its original stack
                // trace.
                Console.WriteLine(e);
                throw;
            }

            // Groups reach CurvaAbc.Classificar in profit-descending order with both percentage
            // fields filled.
            return CurvaAbc.Classificar(grupocurvaabc).ToListEmptyWhenNull();
        }
    }
}
