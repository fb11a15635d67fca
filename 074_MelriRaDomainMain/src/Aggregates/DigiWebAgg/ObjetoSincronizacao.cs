using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg
{
    public class ObjetoSincronizacao : ObjetoDigiWeb
    {
        #region Construtor
        
        /// <summary>
        /// Forwards the arguments in the order the base expects. An empty referencia is rejected
        /// there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjetoSincronizacao(bool sincronizado, MongoDB.Bson.ObjectId referencia, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            : base(sincronizado, referencia, versao, id)
        {
        }

        /// <summary>
        /// Creates an instance without the reference check, with both inherited properties at their
        /// defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjetoSincronizacao()
        {
        }

        #endregion
    }
}
