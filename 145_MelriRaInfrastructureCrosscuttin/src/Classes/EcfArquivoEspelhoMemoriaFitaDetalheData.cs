/*
 * Memory-tape-detail file request bounded by a date range; valid only when the inherited checks
 * pass and the range isn't reversed.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoEspelhoMemoriaFitaDetalheData : EcfArquivoEspelhoMemoriaFitaDetalhe
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        /// <summary>
        /// An equal start and end date counts as valid, so a single-day range is accepted.
        /// </summary>
        public override bool Valido => base.Valido && DataFinal >= DataInicial;
    }
}
