/*
 * Carries the path of a generated file as event data in Arquivo, which any handler can overwrite.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs : EventArgs
    {
        public String Arquivo { get; set; }

        public EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs()
            : base()
        {

        }

        /// <summary>
        /// Arquivo defaults to an empty string here, while the parameterless constructor leaves it
        /// null.
        /// </summary>
        public EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs(String arquivo = "")
            : this()
        {
            this.Arquivo = arquivo;
        }
    }
}
