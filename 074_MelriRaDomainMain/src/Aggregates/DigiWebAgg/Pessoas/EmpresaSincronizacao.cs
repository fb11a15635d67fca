/*
 * Synchronization entry for a company that adds an IsMatriz flag on top of the inherited reference
 * and synchronized state.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas
{
    public class EmpresaSincronizacao : ObjetoDigiWeb
    {
        #region Propriedades Mapeadas

        private bool _isMatriz;
        /// <summary>
        /// The setter is protected, so outside code can read this value but not change it.
        /// </summary>
        public virtual bool IsMatriz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isMatriz; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _isMatriz = value; }
        }

        #endregion

        #region Construtor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmpresaSincronizacao()
        {
        }

        #endregion
    }
}
