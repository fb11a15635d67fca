/*
 * Carries the path of a generated file in Arquivo, which has a public setter.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisGerarArquivoMemoriaFiscalEventArgs : EventArgs
    {
        public String Arquivo { get; set; }

        public EcfDepoisGerarArquivoMemoriaFiscalEventArgs()
            : base()
        {

        }

        /// <summary>
        /// Arquivo defaults to an empty string here; the parameterless constructor leaves it null.
        /// </summary>
        public EcfDepoisGerarArquivoMemoriaFiscalEventArgs(String arquivo = "")
            : this()
        {
            this.Arquivo = arquivo;
        }
    }
}
