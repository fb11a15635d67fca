/*
 * Computes moved quantities per stock reference up to a date by running four queries against the
 * MongoDB collection: dated entries, container adjustments, dated exits and the remaining stock
 * records. All four results are materialized in memory and then passed, together with each
 * requested reference, to ExecutarLogicaQuantidadeEstoque.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MongoDB.Driver;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        public IEnumerable<ItemEstoqueQuantidadeMovimentada> ObterQuantidadeMovimentadaItem(IEnumerable<ObjectId> estoquesReferencias, DateTime data)
        {
            // An empty reference list returns an empty result without querying the database.
            if (!estoquesReferencias.Any())
                return Enumerable.Empty<ItemEstoqueQuantidadeMovimentada>();

            // Conversion movements are excluded, and sums are grouped per parent/reference pair,
            // so one parent can yield several sums.
            var entradas = Collection.OfType<EstoqueQuantidadeMovimentacaoEntrada>().AsQueryable()
                .Where(x => x.DataEmissao <= data && estoquesReferencias.Contains(x.EstoqueReferenciaParent) && !x.Conversao)
                .GroupBy(x => new { x.EstoqueReferenciaParent, x.EstoqueReferencia }, (referencia, quantidades) => new { referencia, Quantidade = quantidades.Sum(x => x.Quantidade) }).ToList();

            // Unlike entries and exits, container adjustments are not filtered by date.
            var entradasVasilhame = Collection.OfType<EstoqueQuantidadeAjusteVasilhame>().AsQueryable()
                .Where(x => estoquesReferencias.Contains(x.EstoqueReferenciaParent))
                .GroupBy(x => new { x.EstoqueReferenciaParent, x.EstoqueReferencia }, (referencia, quantidades) => new { referencia, Quantidade = quantidades.Sum(x => x.Quantidade) }).ToList();

            var saidas = Collection.OfType<EstoqueQuantidadeMovimentacaoSaida>().AsQueryable()
                .Where(x => x.DataEmissao <= data && estoquesReferencias.Contains(x.EstoqueReferenciaParent) && !x.Conversao)
                .GroupBy(x => new { x.EstoqueReferenciaParent, x.EstoqueReferencia }, (referencia, quantidades) => new { referencia, Quantidade = quantidades.Sum(x => x.Quantidade) }).ToList();

            // Loads every other record kind under the parents, excluding type, composition,
            // container-adjustment and fuel documents, in ascending Id order.
            var estoqueInicial = Collection.Find(x => estoquesReferencias.Contains(x.EstoqueReferenciaParent) &&
                !(x is EstoqueQuantidadeTipo) && !(x is EstoqueQuantidadeComposicao) && !(x is EstoqueQuantidadeAjusteVasilhame) && !(x is EstoqueQuantidadeCombustivel)).Sort(Builders<EstoqueQuantidade>.Sort.Ascending(x => x.Id)).ToList();

            // Produces exactly one item per input reference, in input order, so a duplicated
            // reference yields a duplicated item.
            return estoquesReferencias.SelectMany(estoqueReferencia => new[] { ExecutarLogicaQuantidadeEstoque(estoqueReferencia, estoqueInicial, entradas, entradasVasilhame, saidas) });
        }
    }
}
