using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoContabil
{
    /// <summary>
    /// Synchronization record for an electronic cargo manifest, keyed by its access key. Shared
    /// fields come from ObjetoZenrizoContabil.
    /// </summary>
    public class ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil : ObjetoZenrizoContabil
    {
        #region Properties

        public virtual string ChaveAcesso { get; protected set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor; it leaves ChaveAcesso null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil()
        {            
        }

        #endregion
    }
}
