/*
 * Pairs one receipt reference with a synchronized flag and passes both, plus version and id, to
 * the ObjetoDigiWeb base.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class RecebimentoSincronizacao : ObjetoDigiWeb
    {
        /// <summary>
        /// Arguments are reordered for the base, with the flag first and the reference second;
        /// versao and id default when omitted.
        /// </summary>
        public RecebimentoSincronizacao(ObjectId referencia, bool sincronizado, System.TimeSpan versao = default(System.TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(sincronizado, referencia, versao, id)
        {

        }

        public RecebimentoSincronizacao()
        {
        }
    }
}
