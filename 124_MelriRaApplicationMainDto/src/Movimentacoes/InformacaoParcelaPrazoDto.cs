/*
 * Carries one installment's order, reference, amount, interest rate and due date as settable
 * properties.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class InformacaoParcelaPrazoDto
    {
        public int Ordem { get; set; }
        public long Referencia { get; set; }
        public decimal Valor { get; set; }
        public decimal TaxaJuro { get; set; }
        /// <summary>
        /// An unset due date reads as DateTime.MinValue, not as a real date.
        /// </summary>
        public DateTime Vencimento { get; set; } = DateTime.MinValue;
    }
}
