using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Classe de evento do evento EcfDepoisCancelarItemComprovanteNaoFiscal
    /// </summary>
    public class EcfDepoisCancelarItemComprovanteNaoFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        public EcfDepoisCancelarItemComprovanteNaoFiscalEventArgs()
            : this(default(int))
        {

        }

        /// <summary>
        /// Calling with no arguments binds to the parameterless constructor, not to this one; both
        /// leave NumeroItem at zero. The setter is public, so a handler can change the number after
        /// it is raised.
        /// </summary>
        public EcfDepoisCancelarItemComprovanteNaoFiscalEventArgs(int numeroItem = default(int))
            : base()
        {
            NumeroItem = numeroItem;
        }

        /// <summary>
        /// Número do item cancelado
        /// </summary>
        public int NumeroItem { get; set; }
    }
}
