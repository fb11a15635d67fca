using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the fiscal printer to print one copy of a receipt.
    /// </summary>
    public class TefComandarEcfImprimirViaEventArgs : EventArgs
    {
        public IList<string> ImagemComprovante { get; set; }

        public TefTipo.RelatorioEcf Tipo { get; set; }

        public int Via { get; set; }

        /// <summary>
        /// What the host did: above 0 done, 0 failed; -1 (the start) when no one handled it.
        /// </summary>
        public int Resultado { get; set; } = -1;
    }
}
