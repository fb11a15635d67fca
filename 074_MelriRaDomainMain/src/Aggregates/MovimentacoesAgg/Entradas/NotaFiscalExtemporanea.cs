/*
 * Holds the SPED fiscal apportionment period recorded for a purchase invoice filed late.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas
{
    public class NotaFiscalExtemporanea
    {
        public NotaFiscalExtemporanea()
        {
        }

        public NotaFiscalExtemporanea(DateTime periodoApuracaoSpedFiscal) => PeriodoApuracaoSpedFiscal = periodoApuracaoSpedFiscal;

        public virtual DateTime PeriodoApuracaoSpedFiscal { get; protected set; }
    }
}
