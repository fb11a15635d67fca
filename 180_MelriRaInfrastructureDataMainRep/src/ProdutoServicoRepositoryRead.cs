/*
 * Loads every Composicao stored in the ProdutoServico collection with each component's referenced
 * product filled in. The base class joins components to products inside MongoDB with an
 * aggregation pipeline. The 32-bit subclass runs two plain queries and joins them in memory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ProdutoServicoRepositoryRead : RepositoryRead<ProdutoServico>, IProdutoServicoRepositoryRead
    {
        public virtual IEnumerable<Composicao> ObterComposicoes()
        {
            // Unwinding gives one document per component, and $lookup puts the matching product
            // into Componentes.Produto. Grouping by _id then rebuilds the Componentes array, and
            // $last keeps the rest of the composition. A composition with no components, or a
            // component with no matching product, is dropped by the unwinds.
            return Collection.OfType<Composicao>().Aggregate()
                .Unwind(x => x.Componentes)
                .Lookup(AggregateEx.CollectionName<ProdutoServico>(), "Componentes.ProdutoReferencia", "_id", "Componentes.Produto")
                .Unwind("Componentes.Produto")
                .Group(new BsonDocument { { "_id", "$_id" }, { "componentes", new BsonDocument { { "$push", "$Componentes" } } }, { "composicao", new BsonDocument { { "$last", "$$ROOT" } } } })
                .AppendStage<BsonDocument>(new BsonDocument
                {
                    { "$addFields", new BsonDocument { { "composicao.Componentes", "$componentes" } } }
                })
                .ReplaceRoot<BsonDocument>("$composicao").As<Composicao>().ToList();
        }
    }

    public class ProdutoServicoRepositoryRead32 : ProdutoServicoRepositoryRead
    {
        /// <summary>
        /// One query reads all compositions and one $in query reads the referenced products. The
        /// returned Select is deferred, so PreencherProdutos runs again on each enumeration.
        /// </summary>
        public override IEnumerable<Composicao> ObterComposicoes()
        {
            var composicoes = Collection.OfType<Composicao>().Find(x => true).ToList();

            var listaComponentes = composicoes.SelectMany(x => x.Componentes.Select(i => i.ProdutoReferencia)).ToListEmptyWhenNull();

            var componentes = Collection.Find(Builders<ProdutoServico>.Filter.In(x => x.Id, listaComponentes)).ToList();

            return composicoes.Select(x => x.PreencherProdutos(componentes));
        }
    }
}
