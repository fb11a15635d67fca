using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Evento ocorrido depois de registrar item do comprovante não fiscal
    /// </summary>
    public class EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Valor do item
        /// </summary>
        public decimal Valor { get; set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs()
            : this(0M) { }

        /// <summary>
        /// Construtor com parâmetros
        /// </summary>
        /// <param name="valor">Valor do item</param>
        public EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs(decimal valor = 0M)
        {
            // Valor has a public setter, unlike most of these event classes, so a handler can
            // change it after the event is raised. Any other handler that reads it later sees the
            // changed value.
            Valor = valor;
        }
    }
}
