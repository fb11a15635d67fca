/*
 * Immutable shift-opening data: a timestamp and a starting balance. TurnoAberturaNull stands for a
 * missing opening, using DateTime.MinValue and a zero balance.
 */
using System;

namespace TalriBex.Framework.Models.Turnos.Objects
{
    public class TurnoAberturaNull : TurnoAbertura
    {
        public TurnoAberturaNull() : base(DateTime.MinValue, decimal.Zero)
        {
        }
    }

    public class TurnoAbertura
    {
        public TurnoAbertura(DateTime dataHora, decimal saldoInicial)
        {
            DataHora = dataHora;
            SaldoInicial = saldoInicial;
        }

        public DateTime DataHora { get; }

        public decimal SaldoInicial { get; }
    }
}
