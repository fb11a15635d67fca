using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the fiscal printer to carry out an operation.
    /// </summary>
    public class TefComandarEcfEventArgs : EventArgs
    {
        public TefTipo.OperacaoEcf Operacao { get; set; }

        public TefResp Resp { get; set; }

        /// <summary>
        /// What the host did: above 0 done, 0 failed; -1 (the start) when no one handled it.
        /// </summary>
        public int Resultado { get; set; } = -1;
    }
}
