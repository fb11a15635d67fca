using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the non-fiscal printer to print one copy of a receipt.
    /// </summary>
    public class TefComandarNaoFiscalImprimirViaEventArgs : EventArgs
    {
        public IList<string> ImagemComprovante { get; set; }

        public int Via { get; set; }

        /// <summary>
        /// What the host did: above 0 done, 0 failed; -1 (the start) when no one handled it.
        /// </summary>
        public int Resultado { get; set; } = -1;
    }
}
