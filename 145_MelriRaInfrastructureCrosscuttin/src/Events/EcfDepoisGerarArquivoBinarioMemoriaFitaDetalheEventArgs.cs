/*
 * Carries a file name and a date range as event data. NomeArquivo has a public setter, so handlers
 * may replace it, while the dates stay protected and are set only by constructors or a subclass.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs : EventArgs
    {
        public String NomeArquivo { get; set; }

        public DateTime DataInicial { get; protected set; }

        public DateTime DataFinal { get; protected set; }

        public EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs()
            : base()
        {

        }

        /// <summary>
        /// With one argument the dates stay at DateTime.MinValue; with none, the parameterless
        /// constructor is chosen and NomeArquivo stays null.
        /// </summary>
        public EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs(String nomeArquivo = "")
            : this()
        {
            this.NomeArquivo = nomeArquivo;
        }

        /// <summary>
        /// The period exported and the file written.
        /// </summary>
        public EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs(DateTime dataInicial, DateTime dataFinal, String nomeArquivo)
            : this(nomeArquivo)
        {
            this.DataInicial = dataInicial;
            this.DataFinal = dataFinal;
        }
    }
}
