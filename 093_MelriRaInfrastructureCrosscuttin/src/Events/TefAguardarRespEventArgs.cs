using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Raised while the manager's answer is awaited, once a second.
    /// </summary>
    public class TefAguardarRespEventArgs : EventArgs
    {
        public TefAguardarRespEventArgs(string arquivo, int segundosTimeOut)
        {
            Arquivo = arquivo;
            SegundosTimeOut = segundosTimeOut;
        }

        /// <summary>
        /// The file awaited.
        /// </summary>
        public string Arquivo { get; }

        /// <summary>
        /// Seconds left before the wait gives up; 0 when the time is over.
        /// </summary>
        public int SegundosTimeOut { get; }

        /// <summary>
        /// Set by the host to stop waiting.
        /// </summary>
        public bool Interromper { get; set; }
    }
}
