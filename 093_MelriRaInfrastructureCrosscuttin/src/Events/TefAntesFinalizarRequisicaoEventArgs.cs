using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Raised before a request is handed to the manager, while fields can still be added.
    /// </summary>
    public class TefAntesFinalizarRequisicaoEventArgs : EventArgs
    {
        public TefAntesFinalizarRequisicaoEventArgs(TefReq req)
        {
            Req = req;
        }

        public TefReq Req { get; }
    }
}
