/*
 * Reads company product records from MongoDB and fills in their related documents. The first
 * method runs one aggregation pipeline that joins each record with its product/service, price and
 * stock documents. The second loads records by id, keeps the produced products, and fetches all
 * their raw materials in a single company-scoped query. It then hands that shared list to each
 * product to fill in its own raw materials.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        /// <summary>
        /// Returns records that match the specification, each with its product/service, price and
        /// the price's stock joined in from their collections.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresa> ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(ISpecification<ProdutoServicoEmpresa> specification)
        {
            // With PreserveNullAndEmptyArrays, a record whose reference finds no match survives
            // the unwind instead of being dropped from the result.
            var unwindAggregationOptions = new AggregateUnwindOptions<ProdutoServicoEmpresa>() { PreserveNullAndEmptyArrays = true };

            // The specification is matched after the product/service join and unwind, so its
            // filter can test joined product fields. The price and stock joins run afterwards, so
            // they only touch records that passed the filter. The stock lookup writes into the
            // nested Preco.Estoque path rather than a top-level field.
            var produtoServicoEmpresas = Collection.Aggregate()
                                                 .Lookup(
                                                     foreignCollectionName: AggregateEx.CollectionName<ProdutoServico>(),
                                                     localField: (FieldDefinition<ProdutoServicoEmpresa>)nameof(ProdutoServicoEmpresa.ProdutoServicoReferencia),
                                                     foreignField: (FieldDefinition<BsonDocument>)"_id",
                                                     @as: (FieldDefinition<BsonDocument>)nameof(ProdutoServicoEmpresa.ProdutoServico))
                                                 .Unwind(nameof(ProdutoServicoEmpresa.ProdutoServico), unwindAggregationOptions)
                                                 .Match(specification.SatisfiedBy())
                                                 .Lookup(
                                                     foreignCollectionName: AggregateEx.CollectionName<Preco>(),
                                                     localField: (FieldDefinition<ProdutoServicoEmpresa>)nameof(ProdutoServicoEmpresa.PrecoReferencia),
                                                     foreignField: (FieldDefinition<BsonDocument>)"_id",
                                                     @as: (FieldDefinition<BsonDocument>)nameof(ProdutoServicoEmpresa.Preco))
                                                 .Unwind(nameof(ProdutoServicoEmpresa.Preco), unwindAggregationOptions)
                                                 .Lookup(
                                                     foreignCollectionName: AggregateEx.CollectionName<Estoque>(),
                                                     localField: (FieldDefinition<ProdutoServicoEmpresa>)nameof(ProdutoServicoEmpresa.EstoqueReferencia),
                                                     foreignField: (FieldDefinition<BsonDocument>)"_id",
                                                     @as: (FieldDefinition<BsonDocument>)$"{nameof(ProdutoServicoEmpresa.Preco)}.{nameof(ProdutoServicoEmpresa.Preco.Estoque)}")
                                                 .As<ProdutoServicoEmpresa>()
                                                 .ToList();
            return produtoServicoEmpresas;
        }

        public IEnumerable<ProdutoProduzidoEmpresa> ObterProdutosProduzidosPreenchidos(IEnumerable<ObjectId> produtosProduzidos)
        {
            // Fetches every record whose Id is in the given list in one query.
            var produtoServicoEmpresas = GetIn(x => x.Id, produtosProduzidos);

            // Returning early on no match keeps FirstOrDefault below from being reached with an
            // empty list.
            if (!produtoServicoEmpresas.Any())
            {
                return Enumerable.Empty<ProdutoProduzidoEmpresa>();
            }

            // Only produced-product records are kept; records of any other type in the result are
            // discarded.
            var produtoProduzidoEmpresas = produtoServicoEmpresas.OfType<ProdutoProduzidoEmpresa>().ToListEmptyWhenNull();

            // The company of the first produced product scopes the raw-material query, so every
            // given id is treated as belonging to that company.
            var empresaReferencia = ((ProdutoProduzidoEmpresa) produtoProduzidoEmpresas.FirstOrDefault()).EmpresaReferencia.ToString();

            // Flattens all raw-material ids. For example, products with 3 and 2 ids give 5 ids,
            // and duplicates are not removed.
            var materiaPrimaEmpresa = produtoProduzidoEmpresas.SelectMany(x => x.ObterIdsMateriasPrimas());

            var materiasPrimasEmpresa = GetInProdutoServico(x => x.Id, materiaPrimaEmpresa, empresaReferencia);

            foreach (var produtoProduzidoEmpresa in produtoProduzidoEmpresas)
            {
                // Each product receives the same full list and takes from it the raw materials it
                // references.
                produtoProduzidoEmpresa.PreencherMateriasPrimas(materiasPrimasEmpresa);
            }

            return produtoProduzidoEmpresas;
        }

    }
}
