/*
 * Pairs one account-movement reference with a synchronized flag, storing both, along with version
 * and id, through the ObjetoDigiWeb base.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class MovimentoContaSincronizacao : ObjetoDigiWeb
    {
        /// <summary>
        /// The flag goes to the base first and the reference second, the reverse of this parameter
        /// order.
        /// </summary>
        public MovimentoContaSincronizacao(ObjectId referencia, bool sincronizado, System.TimeSpan versao = default(System.TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(sincronizado, referencia, versao, id)
        {

        }

        public MovimentoContaSincronizacao()
        {
        }
    }
}
