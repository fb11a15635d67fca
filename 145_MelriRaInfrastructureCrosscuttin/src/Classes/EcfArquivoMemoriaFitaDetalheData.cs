/*
 * Memory-tape-detail request bounded by a date range; valid only when the range isn't reversed.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoMemoriaFitaDetalheData : EcfArquivoMemoriaFitaDetalhe
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        /// <summary>
        /// Equal start and end dates pass, so a single-day range is accepted.
        /// </summary>
        public override bool Valido => base.Valido && DataFinal >= DataInicial;
    }
}
