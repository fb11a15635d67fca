/*
 * Hands out per-company movement sequence numbers stored as counter documents in MongoDB. Each
 * read-and-increment is a single atomic FindOneAndUpdate, so concurrent callers never receive the
 * same value. Counters are located either by subtype T together with the company reference, or
 * directly by document id.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class SequenciaMovimentacaoRepositoryWrite : RepositoryWrite<SequenciaMovimentacao>, ISequenciaMovimentacaoRepositoryWrite
    {
        /// <summary>
        /// Increments the counter for subtype T and this company and returns the value after the
        /// increment. If no counter exists, the upsert creates it, so the first call yields 1; a
        /// counter at 41 yields 42.
        /// </summary>
        public long Proximo<T>(ObjectId empresaReferencia) where T : SequenciaMovimentacao
        {
            return Collection.FindOneAndUpdate(Builders<SequenciaMovimentacao>.Filter.Where(x => (x is T && x.EmpresaReferencia == empresaReferencia)), Builders<SequenciaMovimentacao>.Update.Inc(x => x.Contador, 1), new FindOneAndUpdateOptions<SequenciaMovimentacao> { IsUpsert = true, ReturnDocument = ReturnDocument.After }).Contador;
        }

        /// <summary>
        /// Overwrites the counter with sequencia, creating it if missing; after setting 100, the
        /// next Proximo&lt;T&gt; call returns 101.
        /// </summary>
        public void SetarSequencia<T>(ObjectId empresaReferencia, long sequencia) where T : SequenciaMovimentacao
        {
            Collection.FindOneAndUpdate(Builders<SequenciaMovimentacao>.Filter.Where(x => (x is T && x.EmpresaReferencia == empresaReferencia)), Builders<SequenciaMovimentacao>.Update.Set(x => x.Contador, sequencia), new FindOneAndUpdateOptions<SequenciaMovimentacao> { IsUpsert = true, ReturnDocument = ReturnDocument.After });
        }

        public long Proximo(ObjectId id)
        {
            // Upsert is off here, so an unknown id matches nothing and no document comes back.
            var sequence = Collection.FindOneAndUpdate(x => x.Id.Equals(id), Builders<SequenciaMovimentacao>.Update.Inc(x => x.Contador, 1), new FindOneAndUpdateOptions<SequenciaMovimentacao> { IsUpsert = false, ReturnDocument = ReturnDocument.After });
            if (sequence.IsNull())
            {
                // A missing counter is reported rather than silently created.
                throw new System.Exception("Defina a sequência de numeração!");
            }
            return sequence.Contador;
        }
    }
}
