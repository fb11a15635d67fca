/*
 * Reads stock quantities and internal stock movements through MongoDB aggregation pipelines. Each
 * pipeline first filters with the specification, then joins referenced documents with Lookup and
 * flattens each joined array into a single embedded document with Unwind. As re-types the widened
 * documents back to the entity type so the joined fields fill its navigation properties. A plain
 * Unwind drops any document whose reference finds no match, so results can hold fewer items than
 * the Match alone selects.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class EstoqueFisicoQuantidadeRepositoryRead : RepositoryRead<EstoqueFisicoQuantidade>, IEstoqueFisicoQuantidadeRepositoryRead
    {
        public override IEnumerable<EstoqueFisicoQuantidade> Find(ISpecification<EstoqueFisicoQuantidade> specification)
        {
            // Match runs before Lookup so the join is only done for documents the specification
            // accepts. Joining on _id returns at most one EstoqueFisico per quantity, so Unwind
            // never duplicates a record.
            return Collection.Aggregate()
                               .Match(specification.SatisfiedBy())
                               .Lookup(AggregateEx.CollectionName<EstoqueFisico>(), "EstoqueFisicoReferencia", "_id", "EstoqueFisico")
                               .Unwind("EstoqueFisico").As<EstoqueFisicoQuantidade>()
                               .ToList();
        }

        public IEnumerable<EstoqueFisicoQuantidade> ObterEstoqueFisicoQuantidadeComProdutoPreenchido(ISpecification<EstoqueFisicoQuantidade> specification)
        {
            // Same stock join as Find, plus a second join on ProdutoReferencia; a quantity missing
            // either its stock or its product is left out of the result.
            return Collection.Aggregate()
                              .Match(specification.SatisfiedBy())
                              .Lookup(AggregateEx.CollectionName<EstoqueFisico>(), "EstoqueFisicoReferencia", "_id", "EstoqueFisico")                              
                              .Unwind("EstoqueFisico")
                              .Lookup(AggregateEx.CollectionName<ProdutoServico>(), "ProdutoReferencia", "_id", "Produto")                              
                              .Unwind("Produto").As<EstoqueFisicoQuantidade>()
                              .ToList();
        }

        public IEnumerable<EstoqueFisicoMovimentacaoInterna> ObterMovimentacaoInternaEstoqueFisicoPreenchido(ISpecification<EstoqueFisicoMovimentacaoInterna> specification)
        {
            // Origin and destination stock are both joined from the same EstoqueFisico collection
            // into separate fields, and a movement lacking either one is dropped by its Unwind.
            // The colaborador join keeps null and empty arrays, so a movement with no matching
            // Pessoa is still returned, just without a Colaborador.
            var aggregateFluent = GetCollection<EstoqueFisicoMovimentacaoInterna>()
                                                .Aggregate()
                                                .Match(specification.SatisfiedBy())
                                                .Lookup(AggregateEx.CollectionName<EstoqueFisico>(), "EstoqueFisicoOrigemReferencia", "_id", "EstoqueFisicoOrigem")
                                                .Unwind("EstoqueFisicoOrigem")                                                
                                                .Lookup(AggregateEx.CollectionName<EstoqueFisico>(), "EstoqueFisicoDestinoReferencia", "_id", "EstoqueFisicoDestino")
                                                .Unwind("EstoqueFisicoDestino")                                                
                                                .Lookup(AggregateEx.CollectionName<Pessoa>(), "ColaboradorReferencia", "_id", "Colaborador")
                                                .Unwind("Colaborador", new AggregateUnwindOptions<EstoqueFisicoMovimentacaoInterna> { PreserveNullAndEmptyArrays = true })
                                                .As<EstoqueFisicoMovimentacaoInterna>();

            // ToList runs the whole pipeline on the server and buffers every result in memory.
            return aggregateFluent.ToList();

        }
    }
}
