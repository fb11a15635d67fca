/*
 * Stores an item's IPI figures: base percentage, base, rate, value, CST, per-unit value and
 * enquadramento code. Only Valor is rounded to two places on assignment.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemIpi
    {
        private decimal _valor;

        public int Id { get; set; }
        public decimal PercentualBaseCalculo { get; set; }
        public decimal ValorBaseCalculo { get; set; }
        public decimal Percentual { get; set; }
        public decimal Valor
        {
            get => _valor;
            set => _valor = Math.Round(value, 2);
        }
        public int CodigoCst { get; set; }
        public decimal ValorUnidade { get; set; }
        public int CodigoEnquadramentoIpi { get; set; }
    }
}
