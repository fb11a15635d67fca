using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the host to bring its window back to the front.
    /// </summary>
    public class TefRestaurarFocoAplicacaoEventArgs : EventArgs
    {
        /// <summary>
        /// Set by the host when it did the work itself.
        /// </summary>
        public bool Tratado { get; set; }
    }
}
