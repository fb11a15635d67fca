/*
 * Carries the path of a generated file in Arquivo, which has a public setter.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisGerarArquivoMemoriaTotalEventArgs : EventArgs
    {
        public String Arquivo { get; set; }

        public EcfDepoisGerarArquivoMemoriaTotalEventArgs()
            : base()
        {

        }

        /// <summary>
        /// Arquivo defaults to an empty string here; the parameterless constructor leaves it null.
        /// </summary>
        public EcfDepoisGerarArquivoMemoriaTotalEventArgs(String arquivo = "")
            : this()
        {
            this.Arquivo = arquivo;
        }
    }
}
