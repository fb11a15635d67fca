using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Raised when the request file changes state.
    /// </summary>
    public class TefMudarEstadoReqEventArgs : EventArgs
    {
        public TefMudarEstadoReqEventArgs(TefTipo.ReqEstado estado)
        {
            Estado = estado;
        }

        public TefTipo.ReqEstado Estado { get; }
    }
}
