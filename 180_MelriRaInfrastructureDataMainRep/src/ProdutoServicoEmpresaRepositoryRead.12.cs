/*
 * Reads company-level product records for e-commerce synchronization with one MongoDB aggregation
 * that joins each record to its product, price, stock, price tables and promotions. The caller's
 * specification filters the records once the product is joined, and the whole result is loaded
 * into memory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Driver;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        public IEnumerable<ProdutoServicoEmpresa> ObterProdutoServicoEmpresaSincronizacaoEcommerce(ISpecification<ProdutoServicoEmpresa> specification)
        {


            // The filter runs after the product join so the specification can test ProdutoServico
            // fields. Price tables and promotions are matched on the product's Ativo value, not on
            // an id. Stock is joined twice, as an array under Preco and as the unwound Estoque
            // field. Unwinds keep records that have no match.
            var t = Collection.Aggregate()
                .Lookup(AggregateEx.CollectionName<ProdutoServico>(), "ProdutoServicoReferencia", "_id", "ProdutoServico")
                .Unwind("ProdutoServico", new AggregateUnwindOptions<ProdutoServicoEmpresa>()
                {
                    PreserveNullAndEmptyArrays = true
                })
                .Match(specification.SatisfiedBy())
                .Lookup(AggregateEx.CollectionName<Preco>(), "PrecoReferencia", "_id", "Preco")
                .Unwind("Preco", new AggregateUnwindOptions<ProdutoServicoEmpresa>()
                {
                    PreserveNullAndEmptyArrays = true
                })
                .Lookup(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Preco.Estoque")
                .Lookup(AggregateEx.CollectionName<TabelaPreco>(), "ProdutoServico.Ativo", "Ativo", "Preco.TabelaPreco")
                .Lookup(AggregateEx.CollectionName<Promocao>(), "ProdutoServico.Ativo", "Ativo", "Preco.Promocao")
                .Lookup(AggregateEx.CollectionName<Estoque>(), "EstoqueReferencia", "_id", "Estoque")
                .Unwind("Estoque", new AggregateUnwindOptions<ProdutoServicoEmpresa>()
                {
                    PreserveNullAndEmptyArrays = true
                })
                .As<ProdutoServicoEmpresa>().ToList();



            // ToList has already run the query, so an empty list means nothing matched.
            return t;
        }
    }
}
