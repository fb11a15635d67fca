/*
 * Generic builder base that keeps the synchronized flag for derived factories. Its setter returns
 * the concrete factory type, so chained calls can still reach the derived setters.
 */
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg
{
    public class ObjetoDigiWebFactory<T> : FactoryEntityBase<T>
        where T : ObjetoDigiWebFactory<T>
    {
        #region Campos

        /// <summary>
        /// Stays false unless SetarSincronizado is called before the derived factory builds its
        /// object.
        /// </summary>
        protected bool Sincronizado;

        #endregion

        #region Setar

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T SetarSincronizado(bool sincronizado)
        {
            Sincronizado = sincronizado;
            return (T)this;
        }

        #endregion

    }
}
