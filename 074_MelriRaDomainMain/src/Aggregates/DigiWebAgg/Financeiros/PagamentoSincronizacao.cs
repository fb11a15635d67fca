/*
 * Pairs one payment reference with a synchronized flag and passes the reference, flag, version and
 * id to the ObjetoDigiWeb base.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class PagamentoSincronizacao : ObjetoDigiWeb
    {
        /// <summary>
        /// An omitted versao becomes TimeSpan.Zero and an omitted id becomes default(ObjectId)
        /// before either reaches the base.
        /// </summary>
        public PagamentoSincronizacao(ObjectId referencia, bool sincronizado, System.TimeSpan versao = default(System.TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(sincronizado, referencia, versao, id)
        {

        }

        public PagamentoSincronizacao()
        {
        }
    }
}
