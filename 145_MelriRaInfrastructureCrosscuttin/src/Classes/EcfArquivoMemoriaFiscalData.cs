/*
 * Fiscal-memory request bounded by a date range; a reversed range makes it invalid.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoMemoriaFiscalData : EcfArquivoMemoriaFiscal
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        /// <summary>
        /// Equal dates pass, so a single-day range is accepted.
        /// </summary>
        public override bool Valido => base.Valido && DataFinal >= DataInicial;
    }
}
