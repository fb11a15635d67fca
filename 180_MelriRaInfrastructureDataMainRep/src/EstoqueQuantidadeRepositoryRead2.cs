/*
 * Builds a per-product stock history for one person reference. Movements are grouped and summed in
 * a MongoDB aggregation, sorted in memory, and turned into history entries. Each entry is then
 * linked to a product through the stock reference stored on ProdutoEmpresa, and the matching
 * Produto documents are attached last.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        public IEnumerable<HistoricoEstoqueAcumuladoProduto> ObterEstoqueAcumuladoProduto(string pessoaReferencia)
        {
            // A null or blank reference returns an empty sequence with no database call; any other
            // text that is not a valid ObjectId makes Parse throw.
            if (String.IsNullOrWhiteSpace(pessoaReferencia))
            {
                return Enumerable.Empty<HistoricoEstoqueAcumuladoProduto>();
            }

            var idReferencia = ObjectId.Parse(pessoaReferencia);
            var movimentacoes = Collection.OfType<EstoqueQuantidadeMovimentacao>().Aggregate()
                .Match(Builders<EstoqueQuantidadeMovimentacao>.Filter.Eq(x => x.PessoaReferencia, idReferencia));

            // The key includes the calendar day and the unit price, so same-type movements of one
            // stock on one day add up only when their price matches. Two sales on one day at 10
            // and 12 give two entries.
            var agrupamentos = movimentacoes.Group(x => new
            {
                x.EstoqueReferenciaParent,
                x.TipoMovimentacao,
                Day = x.DataEmissao.Day,
                Month = x.DataEmissao.Month,
                Year = x.DataEmissao.Year,
                x.PrecoUnitario
            }, grouping => new
            {
                Quantidade = grouping.Sum(x => x.Quantidade),
                Total = grouping.Sum(x => x.TotalLiquido),
                TipoMovimentacao = grouping.First().TipoMovimentacao,
                EstoqueReferenciaParent = grouping.First().EstoqueReferenciaParent,
                DataEmissao = grouping.Last().DataEmissao,
                PrecoUnitario = grouping.Last().PrecoUnitario,
            })
            .ToList()
            .OrderBy(x => x.TipoMovimentacao).ThenBy(x => x.DataEmissao);

            // This is a lazy projection, so later enumerations rebuild the entries.
            var historicos = agrupamentos.Select(x => new HistoricoEstoqueAcumuladoProduto(x.TipoMovimentacao, x.EstoqueReferenciaParent,
                x.Quantidade, x.Total, x.DataEmissao, x.PrecoUnitario));

            // Only entries whose stock has a ProdutoEmpresa survive, and each gets that record's
            // product reference; an entry matched by two records appears twice.
            var produtoEmpresa = GetCollection<ProdutoEmpresa>().Find(Builders<ProdutoEmpresa>.Filter.In(x => x.EstoqueReferencia,
                historicos.Select(x => x.EstoqueReferencia))).Project(x => new
                {
                    ProdutoServicoReferencia = x.ProdutoServicoReferencia,
                    EstoqueReferencia = x.EstoqueReferencia
                })
                .ToList()
                .SelectMany(x => historicos.Where(h => h.EstoqueReferencia == x.EstoqueReferencia)
                .Select(h => { h.SetProdutoReferencia(x.ProdutoServicoReferencia.ToString()); return h; }));

            var produtos = GetCollection<Produto>().Find(Builders<Produto>.Filter.In(x => x.Id,
                produtoEmpresa.Select(x => x.ProdutoReferencia))).ToList();

            // ToList runs the whole chain once, pairing each entry with the loaded products.
            return produtoEmpresa.Select(x => x.ComProduto(produtos)).ToList();
        }
    }
}
