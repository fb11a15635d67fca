/*
 * Saves VersaoProcessos records and keeps their last version number in the Sequencia document
 * whose Id is "VersaoProcessos". Reading and writing that number are separate calls: a caller
 * reads it, works out the next value and writes it back, with nothing locking the two steps
 * together.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class VersaoProcessosRepositoryWrite : RepositoryWrite<VersaoProcessos>, IVersaoProcessosRepositoryWrite
    {
        public long ObterSequenciaVersaoProcessos()
        {
            var sequenciaVersaoProcessosCollection = GetCollection<Core.Sequencia, string>();
            var filtro = new FilterDefinitionBuilder<Core.Sequencia>().Eq(x => x.Id, nameof(VersaoProcessos));

            // Returns 0 when no counter document exists yet.
            return sequenciaVersaoProcessosCollection.Find(filtro).FirstOrDefault()?.Contador ?? 0;
        }

        public void AtualizarSequenciaVersaoProcessos(long ultimo)
        {
            var sequenciaVersaoProcessosCollection = GetCollection<Core.Sequencia, string>();
            var filtro = new FilterDefinitionBuilder<Core.Sequencia>().Eq(x => x.Id, nameof(VersaoProcessos));
            // Overwrites the counter with the given value instead of incrementing it; upsert
            // creates the document on first use.
            var atualizacao = Builders<Core.Sequencia>.Update.Set(x => x.Contador, ultimo);

            var opcoes = new FindOneAndUpdateOptions<Core.Sequencia>()
            {
                IsUpsert = true
            };

            // The returned document is discarded; only the write matters.
            sequenciaVersaoProcessosCollection.FindOneAndUpdate(filtro, atualizacao, opcoes);
        }
    }
}
