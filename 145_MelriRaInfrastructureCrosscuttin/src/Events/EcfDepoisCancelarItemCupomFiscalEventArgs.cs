using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Classe de evento do evento EcfDepoisCancelarItemCupomFiscal
    /// </summary>
    public class EcfDepoisCancelarItemCupomFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        public EcfDepoisCancelarItemCupomFiscalEventArgs()
            : this(default(int), default(decimal))
        {
        }

        /// <summary>
        /// A zero subtotal is also what the parameterless constructor gives, so zero cannot tell
        /// "not supplied" from an empty receipt. Both values are fixed once built, since the
        /// setters are private.
        /// </summary>
        public EcfDepoisCancelarItemCupomFiscalEventArgs(int numeroItem = default(int), decimal subtotal = default(decimal))
            : base()
        {
            NumeroItem = numeroItem;
            Subtotal = subtotal;
        }

        /// <summary>
        /// Número do item cancelado
        /// </summary>
        public int NumeroItem { get; private set; }

        /// <summary>
        /// Subtotal do cupom fiscal após cancelamento
        /// </summary>
        public decimal Subtotal { get; private set; }
    }
}
