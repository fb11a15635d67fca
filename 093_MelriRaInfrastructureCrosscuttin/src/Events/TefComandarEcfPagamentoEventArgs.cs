using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the fiscal printer to register a payment.
    /// </summary>
    public class TefComandarEcfPagamentoEventArgs : EventArgs
    {
        public string IndiceEspeciePagamentoEcf { get; set; }

        public decimal Valor { get; set; }

        /// <summary>
        /// What the host did: above 0 done, 0 failed; -1 (the start) when no one handled it.
        /// </summary>
        public int Resultado { get; set; } = -1;
    }
}
