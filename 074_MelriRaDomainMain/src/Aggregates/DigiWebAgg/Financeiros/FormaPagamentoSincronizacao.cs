/*
 * Pairs one payment-method reference with a synchronized flag and passes both, with version and
 * id, to the ObjetoDigiWeb base.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros
{
    public class FormaPagamentoSincronizacao : ObjetoDigiWeb
    {
        /// <summary>
        /// When versao and id are omitted, their default values are forwarded unchanged to the
        /// base.
        /// </summary>
        public FormaPagamentoSincronizacao(ObjectId referencia, bool sincronizado, System.TimeSpan versao = default(System.TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(sincronizado, referencia, versao, id)
        {

        }

        public FormaPagamentoSincronizacao()
        {
        }
    }
}
