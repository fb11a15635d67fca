/*
 * Carries a file name and a date range as event data. The setters are protected, so only these
 * constructors or a subclass can assign them.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs : EventArgs
    {
        public String Arquivo { get; protected set; }

        public DateTime DataInicial { get; protected set; }

        public DateTime DataFinal { get; protected set; }

        public EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs()
            : base()
        { 

        }

        /// <summary>
        /// Leaves DataInicial and DataFinal at DateTime.MinValue, so a handler cannot tell them
        /// from an unset period.
        /// </summary>
        public EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs(String arquivo = "")
            : this()
        {
            this.Arquivo = arquivo;
        }

        /// <summary>
        /// The period exported and the file written.
        /// </summary>
        public EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs(DateTime dataInicial, DateTime dataFinal, String arquivo)
            : this(arquivo)
        {
            // Runs after the chained constructor has stored arquivo, so all three values end up
            // filled.
            this.DataInicial = dataInicial;
            this.DataFinal = dataFinal;
        }
    }
}
