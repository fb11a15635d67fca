/*
 * Synchronization entry for a person that adds no state of its own to the inherited reference and
 * synchronized flag.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas
{
    public class PessoaSincronizacao : ObjetoDigiWeb
    {
        #region Construtor

        /// <summary>
        /// Takes referencia before sincronizado, the reverse of the base order, and swaps them when
        /// forwarding.
        /// </summary>
        public PessoaSincronizacao(MongoDB.Bson.ObjectId referencia, bool sincronizado, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            : base(sincronizado, referencia, versao, id)
        {
        }

        public PessoaSincronizacao()
        {
        }

        #endregion
    }
}
