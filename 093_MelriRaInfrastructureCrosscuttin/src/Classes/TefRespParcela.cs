/*
 * Holds one installment of a TEF response: its due date, amount and NSU. A new instance starts at
 * zero, the current local time and an empty NSU.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public class TefRespParcela
    {
        public DateTime Vencimento { get; set; }
        public decimal Valor { get; set; }
        public string Nsu { get; set; }

        public TefRespParcela()
        {
            Valor = decimal.Zero;
            Vencimento = DateTime.Now;
            Nsu = string.Empty;
        }
    }
}
