/*
 * Computes each company product's inventory value as the weighted average cost of its stock
 * entries dated on or before a cutoff, using the product's own ValorCusto when it has none. Totals
 * are summed per stock reference, then each result is built through CriarValorEscriturar.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using Domain = MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;

    public partial class EstoqueQuantidadeRepositoryRead : Core.RepositoryRead<Domain.EstoqueQuantidade>, Domain.IEstoqueQuantidadeRepositoryRead
    {


        private static List<EstoqueValorEscriturarInventario> ObterCustosMedios(IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa> produtos, IEnumerable<Domain.EstoqueQuantidadeMovimentacaoEntrada> entradas, DateTime data)
        {

            var totaisCusto = new Dictionary<ObjectId, decimal>();
            var totaisQuantidade = new Dictionary<ObjectId, decimal>();

            // Entries are keyed by EstoqueReferenciaParent, which is matched against each
            // product's EstoqueReferencia below.
            foreach (var e in entradas.Where(x => x.DataEmissao <= data))
            {
                totaisCusto[e.EstoqueReferenciaParent] = ObterQuantidade(totaisCusto, e.EstoqueReferenciaParent) + e.TotalLiquido;
                totaisQuantidade[e.EstoqueReferenciaParent] = ObterQuantidade(totaisQuantidade, e.EstoqueReferenciaParent) + e.Quantidade;
            }

            return produtos.Select(produto =>
            {
                if (!totaisCusto.TryGetValue(produto.EstoqueReferencia, out decimal custo))
                    return CriarValorEscriturar(produto, produto.ValorCusto);

                // Both dictionaries receive the same keys in the loop, so this lookup succeeds
                // whenever the cost lookup did.
                var quatntidadeTotal = totaisQuantidade[produto.EstoqueReferencia];
                // Example: 10 units totalling 50 plus 5 units totalling 40 give 90 / 15 = 6; a
                // zero quantity total divides by 1, returning the raw cost total.
                return CriarValorEscriturar(produto, custo / ((quatntidadeTotal == decimal.Zero) ? 1 : quatntidadeTotal));
            }).ToList();

        }

        private static EstoqueValorEscriturarInventario CriarValorEscriturar(MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa produto, decimal valorEscriturar)
        {
            return new EstoqueValorEscriturarInventario().Criar().ComReferencia(produto.EstoqueReferencia).ComValorEscriturar(valorEscriturar).Build();

        }

    }

}
