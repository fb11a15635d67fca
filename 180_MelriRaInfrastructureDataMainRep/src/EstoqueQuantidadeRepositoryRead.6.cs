/*
 * Reads stock-quantity records from MongoDB for a given parent stock reference. Both queries treat
 * a blank reference as "no data" and return an empty sequence. The first query loads the records,
 * then keeps only the reservation entries. The second query totals movements per person and
 * movement type on the server. It then loads the matching people in a single query and attaches
 * them to each history entry.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        public IEnumerable<EstoqueQuantidadeReserva> ObterDadosQuantidadeMovimentadaReserva(string estoqueReferencia)
        {
            if (string.IsNullOrWhiteSpace(estoqueReferencia))
            {
                return Enumerable.Empty<EstoqueQuantidadeReserva>();
            }

            // ObjectId.Parse throws on a string that is not a valid ObjectId, so only the blank
            // case is handled quietly.
            var idEstoqueReferencia = ObjectId.Parse(estoqueReferencia);

            // The Where runs in the database, but the narrowing to EstoqueQuantidadeReserva
            // happens in memory after the whole matching list is loaded.
            var result = Collection.OfType<EstoqueQuantidade>()
                                   .AsQueryable()
                                   .Where(x => x.EstoqueReferenciaParent.Equals(idEstoqueReferencia))
                                   .ToListEmptyWhenNull()
                                   .OfType<EstoqueQuantidadeReserva>();

            return result;
        }

        public IEnumerable<HistoricoEstoqueAcumuladoPessoa> ObterEstoqueAcumuladoPessoa(string estoqueReferencia)
        {
            if (string.IsNullOrWhiteSpace(estoqueReferencia))
            {
                return Enumerable.Empty<HistoricoEstoqueAcumuladoPessoa>();
            }

            var idEstoqueReferencia = ObjectId.Parse(estoqueReferencia);
            // Only movement documents are matched, because the pipeline is typed with
            // OfType<EstoqueQuantidadeMovimentacao>.
            var filter = Builders<EstoqueQuantidadeMovimentacao>.Filter.Eq(x => x.EstoqueReferenciaParent, idEstoqueReferencia);

            // One group is made per person and movement type pair. For example, movements of 3 and
            // 5 units for the same pair become one entry with Quantidade 8. DataEmissao is taken
            // from the last document in pipeline order, since no sort precedes the group.
            var aggregateResult = Collection.OfType<EstoqueQuantidadeMovimentacao>()
                                            .Aggregate()
                                            .Match(filter)
                                            .Group(
                                                x => new { x.PessoaReferencia, x.TipoMovimentacao },
                                                grouping => new
                                                {
                                                    Quantidade = grouping.Sum(x => x.Quantidade),
                                                    Total = grouping.Sum(x => x.TotalLiquido),
                                                    grouping.First().TipoMovimentacao,
                                                    grouping.First().PessoaReferencia,
                                                    grouping.Last().DataEmissao
                                                })
                                            .ToListAsync().Result;

            var historico = aggregateResult.Select(x => new HistoricoEstoqueAcumuladoPessoa(x.TipoMovimentacao, x.PessoaReferencia, x.Quantidade, x.Total, x.DataEmissao)).ToList();

            // All referenced people are fetched in one In query rather than once per entry.
            var pessoas = GetCollection<Pessoa>().Find(Builders<Pessoa>.Filter.In(x => x.Id, historico.Select(x => x.PessoaReferencia))).ToListAsync().Result;

            return historico.Select(x => x.ComPessoa(pessoas)).ToList();
        }
    }
}
