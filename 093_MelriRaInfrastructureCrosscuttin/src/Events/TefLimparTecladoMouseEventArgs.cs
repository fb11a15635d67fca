using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the host to drop what was typed or clicked while input was blocked.
    /// </summary>
    public class TefLimparTecladoMouseEventArgs : EventArgs
    {
        /// <summary>
        /// Set by the host when it did the work itself.
        /// </summary>
        public bool Tratado { get; set; }
    }
}
