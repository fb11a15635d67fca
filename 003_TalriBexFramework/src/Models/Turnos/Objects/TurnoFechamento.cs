/*
 * Immutable shift-closing data: the closing time and totals for cash, card, cheque and voucher.
 * TurnoFechamentoNull marks a shift that is not closed. TurnoProjection checks for that type and
 * skips closing the domain shift when it finds it.
 */
using System;

namespace TalriBex.Framework.Models.Turnos.Objects
{
    public class TurnoFechamentoNull : TurnoFechamento
    {
        public TurnoFechamentoNull() : base(DateTime.MinValue, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero)
        {
        }
    }

    public class TurnoFechamento
    {
        public TurnoFechamento(DateTime dataHora, decimal dinheiro, decimal cartao, decimal cheque, decimal vale)
        {
            DataHora = dataHora;
            Dinheiro = dinheiro;
            Cartao = cartao;
            Cheque = cheque;
            Vale = vale;
        }

        public DateTime DataHora { get; }

        public decimal Dinheiro { get; }

        public decimal Cartao { get; }

        public decimal Cheque { get; }

        public decimal Vale { get; }
    }
}
