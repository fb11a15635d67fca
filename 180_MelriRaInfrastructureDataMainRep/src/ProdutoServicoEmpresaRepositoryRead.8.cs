/*
 * Builds a product ABC-curve report ranked by profit for a date range. Movements in the range and
 * all company products, products, subgroups and prices are loaded, and the joins run in memory.
 * Sold items are then summed per internal code and ordered by profit, highest first. Each product
 * gets its share of total profit and a running cumulative share. The list is passed to Classificar
 * before it is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>,
        IProdutoServicoEmpresaRepositoryRead
    {
          public IEnumerable<ProdutoCurvaAbcDto> ObterProdutosCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, string subgrupoReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            // Purchase notes are filtered by their entry/exit date and every other movement by its
            // emission date. The range starts at the start of dataInicial's day and ends at the
            // bound from ToFinalDia.
            var movimentacoes = GetCollection<Movimentacao>()
                .Find(x => x is NotaFiscalCompra && ((NotaFiscalCompra) x).DataHoraEntradaSaida >= dataInicial.Date && ((NotaFiscalCompra) x).DataHoraEntradaSaida <= dataFinal.ToFinalDia() ||
                           !(x is NotaFiscalCompra) && x.DataHoraEmissao >= dataInicial.Date && x.DataHoraEmissao <= dataFinal.ToFinalDia())
                .ToEnumerable();
            
            // Collection is this repository's own collection. It is read whole and narrowed to
            // ProdutoEmpresa by OfType in memory, as are the other collections below.
            var produtosEmpresa =
                Collection.AsQueryable().ToEnumerable().OfType<ProdutoEmpresa>();
                
            var produtos =
                GetCollection<ProdutoServico>().AsQueryable().ToEnumerable().OfType<Produto>();
            
            var subgrupos =
                GetCollection<SubGrupo>().AsQueryable().ToEnumerable().OfType<SubGrupo>();

            var precos = GetCollection<Preco>().AsQueryable()
                .ToEnumerable();
            var produtosCurvaAbc = new List<ProdutoCurvaAbcDto>();
            try
            {
                // Only IDocumento movements that are not of type Pedido count. An item counts only
                // if its fiscal operation moves both stock and finance and it is not cancelled.
                // The inner joins drop items with no matching company product, product or price.
                // GroupJoin with DefaultIfEmpty keeps products without a subgroup, and those get
                // "Sem grupo informado". Cost is quantity times the price's cost, or zero when
                // Custo is null. For example, quantity 3 at cost 4.50 gives 13.50, and a total of
                // 20 leaves a profit of 6.50.
                var query = movimentacoes
                    .Where(movimentacao => movimentacao.DocumentoFiscalEnum != DocumentoFiscalEnum.Pedido && movimentacao is IDocumento)
                    .SelectMany(movimentacao => movimentacao.Itens.OfType<IItemDocumentoFiscal>(),
                        (movimentacao, item) => new
                        {
                            movimentacao,
                            item
                        }).Where(a => a.item.OperacaoFiscal.MovimentaEstoque && a.item.OperacaoFiscal.MovimentaFinanceiro && !a.item.Cancelado)
                    .Join(produtosEmpresa, a => a.item.ProdutoServicoEmpresaReferencia,
                        produtoEmpresa => produtoEmpresa.Id,
                        (a, produtoEmpresa) => new {a, produtoEmpresa})
                    .Join(produtos, a => a.produtoEmpresa.ProdutoServicoReferencia, produto => produto.Id,
                        (a, produto) => new {a, produto})
                    .GroupJoin(subgrupos, a => a.produto.SubGrupoReferencia,
                        subGrupo => subGrupo.Id, (a, produtoSubGrupo) => new {a, produtoSubGrupo})
                    .SelectMany(a => a.produtoSubGrupo.DefaultIfEmpty(),
                        (a, subgrupo) => new {a, subgrupo})
                    .Join(precos, a => a.a.a.a.produtoEmpresa.PrecoReferencia, preco => preco.Id,
                        (a, preco) => new {a, preco})
                    .Select(a => new
                        {
                            a, totalCusto = a.a.a.a.a.a.item.Quantidade * (a.preco.Custo?.Valor ?? 0)
                        })
                    .Select(a => new
                    {
                        CodigoInterno = a.a.a.a.a.produto.CodigoInterno,
                        Descricao = a.a.a.a.a.produto.Descricao,
                        EstoqueReferencia = a.a.a.a.a.a.produtoEmpresa.EstoqueReferencia,
                        Quantidade = a.a.a.a.a.a.a.item.Quantidade,
                        Total = a.a.a.a.a.a.a.item.Total,
                        TotalCusto = a.totalCusto,
                        TotalLucro = a.a.a.a.a.a.a.item.Total - a.totalCusto,
                        SubGrupo = a.a.a.subgrupo?.Descricao ?? "Sem grupo informado"
                    });
                
                // Rows are grouped by CodigoInterno, and the description and subgroup are taken
                // from the first row of each group. The Where inside each sum matches the group
                // key, so each sum covers the whole group.
                var s = query
                    .GroupBy(produto => produto.CodigoInterno).Select(produtoGroup => new
                    {
                        produtoGroup, produtoSelecionado = produtoGroup.First(p => p.CodigoInterno == produtoGroup.Key)
                    }).Select(a => new ProdutoCurvaAbcDto
                    {
                        CodigoInterno = a.produtoGroup.Key, Descricao = a.produtoSelecionado.Descricao,
                        QuantidadeVendida = a.produtoGroup
                            .Where(p => p.CodigoInterno == a.produtoGroup.Key).Sum(p => p.Quantidade),
                        TotalVenda = a.produtoGroup
                            .Where(p => p.CodigoInterno == a.produtoGroup.Key).Sum(p => p.Total),
                        TotalCusto = a.produtoGroup
                            .Where(p => p.CodigoInterno == a.produtoGroup.Key).Sum(p => p.TotalCusto),
                        TotalLucro = a.produtoGroup
                            .Where(p => p.CodigoInterno == a.produtoGroup.Key).Sum(p => p.TotalLucro), Subgrupo = a.produtoSelecionado.SubGrupo,
                        
                    })
                    .OrderByDescending(p=>p.TotalLucro)
                    .ToList();

                // An empty result returns at once, skipping the percentage steps and Classificar.
                if (!s.Any())
                    return s;
                
                // If total profit is zero, the division below throws a DivideByZeroException. The
                // catch block logs it and rethrows it.
                var total =
                    s.Sum(produto => produto.TotalLucro);

                decimal percentualAcumulado = 0;
                foreach (var produto in s)
                {
                    // Each share is rounded to two decimals. For example, profits of 50, 30 and 20
                    // give shares of 50, 30 and 20, with running totals of 50, 80 and 100.
                    produto.PercentualLucro = HelperDecimal.ArredondarParaDuasCasasDecimais(produto.TotalLucro / total * 100);
                    percentualAcumulado += produto.PercentualLucro;
                    produto.PercentualAcumulado = percentualAcumulado;
                }

                // Rounding can leave the running total off 100. For example, three equal profits
                // give 33.33 each, so the total is 99.99.
                if (percentualAcumulado != 100)
                {
                    // This finds the first item whose running total equals the final sum. That is
                    // the last item unless an earlier one had the same running total.
                    var ultimoItem =
                        s.FirstOrDefault(produto => produto.PercentualAcumulado == percentualAcumulado);
                    // The residue is added to both fields of that item. In the example, 0.01 turns
                    // 33.33 into 33.34 and the running total into 100.
                    ultimoItem.PercentualAcumulado += (100 - percentualAcumulado);
                    ultimoItem.PercentualLucro += (100 - percentualAcumulado);
                }
                produtosCurvaAbc.AddRange(s);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // The bare throw keeps the exception's original stack trace for the caller.
                throw;
            }

            // The ranked list with its percentages goes through the Classificar extension.
            // ToListEmptyWhenNull then materializes the final list.
            return produtosCurvaAbc.Classificar().ToListEmptyWhenNull();
        }
    }
}
