using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Raised before a pending transaction is undone at the manager.
    /// </summary>
    public class TefAntesCancelarTransacaoEventArgs : EventArgs
    {
        public TefAntesCancelarTransacaoEventArgs(TefResp resp)
        {
            Resp = resp;
        }

        public TefResp Resp { get; }
    }
}
