/*
 * Pairs one chart-of-accounts reference with a synchronized flag, both stored with version and id
 * by the ObjetoDigiWeb base.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class PlanoContaSincronizacao : ObjetoDigiWeb
    {
        /// <summary>
        /// Although it is named planoContaId here, the value fills the same reference slot that the
        /// sibling classes call referencia.
        /// </summary>
        public PlanoContaSincronizacao(ObjectId planoContaId, bool sincronizado, System.TimeSpan versao = default(System.TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(sincronizado, planoContaId, versao, id)
        {

        }

        public PlanoContaSincronizacao()
        {
        }
    }
}
