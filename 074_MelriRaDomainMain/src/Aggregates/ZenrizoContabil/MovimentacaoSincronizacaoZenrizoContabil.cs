using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoContabil
{
    /// <summary>
    /// Synchronization record for a sale or other movement, keyed by its access key. Shared fields
    /// come from ObjetoZenrizoContabil.
    /// </summary>
    public class MovimentacaoSincronizacaoZenrizoContabil : ObjetoZenrizoContabil
    {
        #region Properties

        public virtual string ChaveAcesso { get; protected set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor; it leaves ChaveAcesso null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MovimentacaoSincronizacaoZenrizoContabil()
        {            
        }

        #endregion
    }
}
