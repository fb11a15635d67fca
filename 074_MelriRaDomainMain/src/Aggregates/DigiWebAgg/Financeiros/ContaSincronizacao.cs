/*
 * Pairs one account reference with a synchronized flag; the reference, flag, version and id are
 * all handed to the ObjetoDigiWeb base.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class ContaSincronizacao : ObjetoDigiWeb
    {
        /// <summary>
        /// The base takes the flag first and the reference second, so the argument order is swapped
        /// relative to this signature.
        /// </summary>
        public ContaSincronizacao(ObjectId referencia, bool sincronizado, System.TimeSpan versao = default(System.TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(sincronizado, referencia, versao, id)
        {

        }

        public ContaSincronizacao()
        {
        }
    }
}
