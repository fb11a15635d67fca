using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the host to block or free keyboard and mouse.
    /// </summary>
    public class TefBloquearMouseTecladoEventArgs : EventArgs
    {
        public bool Bloquear { get; set; }

        /// <summary>
        /// Set by the host when it did the work itself.
        /// </summary>
        public bool Tratado { get; set; }
    }
}
