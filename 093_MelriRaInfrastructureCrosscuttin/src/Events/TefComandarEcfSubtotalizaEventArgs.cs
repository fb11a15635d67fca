using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the fiscal printer to subtotal the coupon with a discount (negative) or surcharge.
    /// </summary>
    public class TefComandarEcfSubtotalizaEventArgs : EventArgs
    {
        public decimal ValorDescontoAcrescimo { get; set; }

        /// <summary>
        /// What the host did: above 0 done, 0 failed; -1 (the start) when no one handled it.
        /// </summary>
        public int Resultado { get; set; } = -1;
    }
}
