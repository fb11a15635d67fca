using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Raised when the answer file changes state.
    /// </summary>
    public class TefMudarEstadoRespEventArgs : EventArgs
    {
        public TefMudarEstadoRespEventArgs(TefTipo.RespEstado estado)
        {
            Estado = estado;
        }

        public TefTipo.RespEstado Estado { get; }
    }
}
