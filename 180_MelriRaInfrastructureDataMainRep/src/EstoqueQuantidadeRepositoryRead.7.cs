/*
 * Builds a per-day stock movement history for one reference entity, grouped and enriched with
 * product data. Movements are filtered by entity and date range in a MongoDB aggregation, then
 * grouped and summed on the server. The grouped rows become history objects, which are linked to a
 * product through the ProdutoEmpresa collection by stock reference. Finally, the matching Produto
 * documents are loaded in one query and attached to each history.
 */
using MelriRa.Infrastructure.Data.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MongoDB.Driver;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        /// <summary>
        /// Returns one item per stock, movement type, calendar day and unit price that has
        /// movements between dataInicial and dataFinal.
        /// </summary>
        public IEnumerable<HistoricoEstoqueAcumuladoProduto> ObterEstoqueAcumuladoProdutoPorData(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // A blank reference returns an empty sequence without querying the database.
            if (string.IsNullOrWhiteSpace(pessoaReferencia)) return Enumerable.Empty<HistoricoEstoqueAcumuladoProduto>();
            // ObjectId.Parse throws if the reference is not a valid ObjectId string.
            var id = ObjectId.Parse(pessoaReferencia);
            // Bounds are dataInicial.Date inclusive and dataFinal.ToFinalDia() inclusive.
            var aggregate =
                Collection.OfType<EstoqueQuantidadeMovimentacao>()
                                .Aggregate()
                                .Match(Builders<EstoqueQuantidadeMovimentacao>.Filter.Eq(x => x.PessoaReferencia, id))
                                .Match(Builders<EstoqueQuantidadeMovimentacao>
                                        .Filter.Where(x => x.DataEmissao >= dataInicial.Date &&
                                                           x.DataEmissao <= dataFinal.ToFinalDia()));

            // Movements grouped by day and price are summed: two same-day entries for one stock
            // and type at price 10 with quantities 3 and 2 give one row with Quantidade 5. A
            // different price on that day would give a separate row.
            var query2 = aggregate.Group(
                x =>
                    new
                    {
                        x.EstoqueReferenciaParent,
                        x.TipoMovimentacao,
                        x.DataEmissao.Day,
                        x.DataEmissao.Month,
                        x.DataEmissao.Year,
                        x.PrecoUnitario
                    },
                    x =>
                        new
                        {
                            Quantidade = x.Sum(z => z.Quantidade),
                            Total = x.Sum(z => z.TotalLiquido),
                            TipoMovimentacao = x.First().TipoMovimentacao,
                            EstoqueReferenciaParent = x.First().EstoqueReferenciaParent,
                            DataEmissao = x.Last().DataEmissao,
                            PrecoUnitario = x.Last().PrecoUnitario
                        }).SortBy(x => x.TipoMovimentacao).ThenBy(x => x.DataEmissao);

            // The projection is deferred over the fetched list, so each later enumeration creates
            // new history objects.
            var historicos =
                query2.ToList(CancellationToken.None)
                    .Select(
                        x =>
                            new HistoricoEstoqueAcumuladoProduto(x.TipoMovimentacao, x.EstoqueReferenciaParent,
                                x.Quantidade, x.Total, x.DataEmissao, x.PrecoUnitario));


            // Collects the stock references used to find the ProdutoEmpresa documents linked to
            // those stocks.
            var idsEstoqueProdutoEmpresa = historicos.Select(x => x.EstoqueReferencia);

            // Histories whose stock has no ProdutoEmpresa are dropped. A stock linked to several
            // ProdutoEmpresa documents yields one history per link.
            var produtoEmp = GetCollection<ProdutoEmpresa>().Find(Builders<ProdutoEmpresa>.Filter.In(x => x.EstoqueReferencia, idsEstoqueProdutoEmpresa)).Project(x => new
                                                                                                                       {
                                                                                                                           x.ProdutoServicoReferencia,
                                                                                                                           x.EstoqueReferencia
                                                                                                                       }).ToList(CancellationToken.None).SelectMany(x => historicos.Where(h => h.EstoqueReferencia == x.EstoqueReferencia).Select(h => h.AtribuirProdutoReferencia(x.ProdutoServicoReferencia)));

            // Product references set on the histories feed the single Produto lookup below.
            var ids = produtoEmp.Select(x => x.ProdutoReferencia);

            // Loads all referenced products in one round trip.
            var prods = GetCollection<Produto>().Find(Builders<Produto>.Filter.In(x => x.Id, ids)).ToList(CancellationToken.None);

            // Each history receives the whole product list through ComProduto, and the result is
            // materialized before returning.
            return produtoEmp.Select(x => x.ComProduto(prods)).ToList();
        }
    }
}
