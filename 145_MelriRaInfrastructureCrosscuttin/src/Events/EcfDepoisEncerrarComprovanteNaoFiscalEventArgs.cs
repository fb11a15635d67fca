/*
 * Carries Coo, DataHora and Gnf as event data; their setters are public, so one handler can change
 * what later handlers read.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisEncerrarComprovanteNaoFiscalEventArgs : EventArgs
    {
        public Int32 Coo { get; set; }

        public DateTime DataHora { get; set; }

        public Int32 Gnf { get; set; }

        public EcfDepoisEncerrarComprovanteNaoFiscalEventArgs()
            : base()
        {

        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor instead; omitted values
        /// stay 0 or DateTime.MinValue.
        /// </summary>
        public EcfDepoisEncerrarComprovanteNaoFiscalEventArgs(Int32 coo = 0, DateTime dataHora = default(DateTime), Int32 gnf = 0)
            : this()
        {
            this.Coo = coo;

            this.DataHora = dataHora;

            this.Gnf = gnf;
        }
    }
}
