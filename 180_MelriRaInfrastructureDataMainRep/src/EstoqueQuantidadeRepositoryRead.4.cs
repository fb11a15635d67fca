using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        public IEnumerable<EstoqueValorEscriturarInventario> ObterValoresEscriturarInventario(
            IEnumerable<ProdutoEmpresa> produtos,
            DateTime data,
            ValorEscriturarInventario valorEscriturar)
        {
            // The result always has a key for every requested date, so indexing by the single date
            // does not throw.
            return ObterValoresEscriturarInventario(produtos, new[] { data }, valorEscriturar)[data];
        }

        public IDictionary<DateTime, List<EstoqueValorEscriturarInventario>> ObterValoresEscriturarInventario(
            IEnumerable<ProdutoEmpresa> produtos,
            IEnumerable<DateTime> datas,
            ValorEscriturarInventario valorEscriturar)
        {
            var listaProdutos = produtos.ToListEmptyWhenNull();
            // Duplicate dates are removed because ToDictionary throws on a repeated key.
            var datasEscriturar = datas.Distinct().ToList();

            // With no products, every date maps to an empty list and no query is run.
            if (!listaProdutos.Any())
                return datasEscriturar.ToDictionary(data => data, data => new List<EstoqueValorEscriturarInventario>());

            // Every product must be castable to both persistence types, or the cast throws before
            // any query.
            var listaEstoqueReferencia = listaProdutos.Select(a => ((ProdutoEmpresaPersistencia) a).EstoqueReferencia).ToList();
            var listaPrecoReferencia = listaProdutos.Select(a => ((ProdutoServicoEmpresa) a).PrecoReferencia).ToList();

            switch (valorEscriturar)
            {
                case ValorEscriturarInventario.CustoMedio:
                    //SET MATCH para PESQUISA DIRETA na Collection. Chega a ser 15x MAIS RÁPIDO que pesquisa com WHILE IN INTERNO no C#.
                    var entradas = Collection
                        .OfType<EstoqueQuantidadeMovimentacaoEntrada>()
                        .AsQueryable()
                        .Where(x => listaEstoqueReferencia.Contains(x.EstoqueReferenciaParent))
                        .ToList();

                    // The entries are loaded once and reused for every date; ObterCustosMedios
                    // filters them per date.
                    return datasEscriturar.ToDictionary(data => data, data => ObterCustosMedios(listaProdutos, entradas, data));
                case ValorEscriturarInventario.CustoMedioPersonalizado:
                    //SET MATCH para PESQUISA DIRETA na Collection. Chega a ser 15x MAIS RÁPIDO que pesquisa com WHILE IN INTERNO no C#.
                    //Chega a ser somente 10ms mais rápido fazer Agrupamento por Data em Memória, mas acabei não utilizando
                    var custos = GetCollection<ItemPreco>()
                        .OfType<ItemPrecoCusto>()
                        .AsQueryable()
                        .Where(x => listaPrecoReferencia.Contains(x.PrecoReferencia))
                        .OrderByDescending(a => a.Id)
                        .ToList()
                        .ToLookup(x => x.PrecoReferencia);

                    return datasEscriturar.ToDictionary(data => data, data => 
                    {
                        // ObjectId embeds its creation time in seconds, so an id generated at the
                        // end of the day is the upper bound for every price entry made on or
                        // before that date; entries later that day are not covered.
                        var idData = ObjectId.GenerateNewId(data.ToFinalDia());

                        return listaProdutos
                            .Select(produto => {
                                // A lookup returns an empty sequence for a missing key, so
                                // products without entries yield null here instead of throwing.
                                var item = custos[produto.PrecoReferencia]
                                    .FirstOrDefault(x => x.Id <= idData);

                                // Falls back to the newest cost ever recorded, even one dated
                                // after the inventory date, when no cost exists up to that date or
                                // the one found is zero or negative; only a product with no cost
                                // entries gets 0.
                                var custo = item != null && item.Valor > 0m
                                    ? item.Valor
                                    : (custos[produto.PrecoReferencia].FirstOrDefault()?.Valor ?? 0m);

                                return CriarValorEscriturar(produto, custo);
                            })
                            .ToList();
                    });
                case ValorEscriturarInventario.PrecoVenda:
                    //SET MATCH para PESQUISA DIRETA na Collection. Chega a ser 10x MAIS RÁPIDO que pesquisa com WHILE IN INTERNO no C#
                    //Chega a ser somente 10 a 27ms mais rápido fazer Agrupamento por Data em Memória
                    var vendas = GetCollection<ItemPreco>()
                        .OfType<ItemPrecoVenda>()
                        .AsQueryable()
                        .Where(x => listaPrecoReferencia.Contains(x.PrecoReferencia))
                        .OrderByDescending(a => a.Id)
                        .ToList()
                        .ToLookup(x => x.PrecoReferencia);

                    return datasEscriturar.ToDictionary(data => data, data =>
                    {
                        var idData = ObjectId.GenerateNewId(data.ToFinalDia());

                        return listaProdutos
                            .Select(produto => CriarValorEscriturar(produto, vendas[produto.PrecoReferencia]
                                .FirstOrDefault(x => x.Id <= idData)?.Valor ?? 0m))
                            .ToList();
                    });
                case ValorEscriturarInventario.PrecoCompra:
                    //SET MATCH para PESQUISA DIRETA na Collection. Chega a ser 15x MAIS RÁPIDO que pesquisa com WHILE IN INTERNO no C#.
                    //Chega a ser somente 10ms mais rápido fazer Agrupamento por Data em Memória
                    var compras = Collection
                        .OfType<EstoqueQuantidadeMovimentacaoEntrada>()
                        .AsQueryable()
                        .Where(x => listaEstoqueReferencia.Contains(x.EstoqueReferenciaParent))
                        .OrderByDescending(a => a.Id)
                        .ToList()
                        .ToLookup(x => x.EstoqueReferenciaParent);

                    return datasEscriturar.ToDictionary(data => data, data => listaProdutos
                        .Select(produto => CriarValorEscriturar(produto, compras[produto.EstoqueReferencia]
                            .FirstOrDefault(x => x.DataEmissao <= data)
                            ?.PrecoUnitarioLiquido ?? 0m))
                        .ToList());
                default:
                    // Raised for any basis value other than the four handled.
                    throw new ArgumentOutOfRangeException(nameof(valorEscriturar), valorEscriturar, null);
            }
        }
    }
}
