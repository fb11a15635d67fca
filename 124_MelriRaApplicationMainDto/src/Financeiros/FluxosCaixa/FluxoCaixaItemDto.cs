/*
 * Holds one dated row of five decimal totals, all zero by default; Saldo and SaldoFinal are stored
 * as given, not computed here.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa
{
    public class FluxoCaixaItemDto
    {
        public decimal Receber { get; set; }

        public decimal Pagar { get; set; }

        public decimal Saldo { get; set; }

        public decimal SaldoAnterior { get; set; }

        public decimal SaldoFinal { get; set; }
        public DateTime Data { get; set; } = DateTime.MinValue;
    }
}
