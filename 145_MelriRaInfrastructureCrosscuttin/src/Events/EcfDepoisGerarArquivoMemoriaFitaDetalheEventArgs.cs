/*
 * Carries a generated file's name in NomeArquivo, which has a public setter.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs : EventArgs
    {
        public String NomeArquivo { get; set; }

        public EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs()
            : base()
        {

        }

        /// <summary>
        /// NomeArquivo defaults to an empty string here; the parameterless constructor leaves it
        /// null.
        /// </summary>
        public EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs(String nomeArquivo = "")
            : this()
        {
            this.NomeArquivo = nomeArquivo;
        }
    }
}
