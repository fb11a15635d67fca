/*
 * Stores an item's PIS figures as a normal and an St set of base, percentage and value, plus CST
 * and natureza-receita links. Only Valor and ValorSt are rounded on assignment, with banker's
 * rounding: 2.675 becomes 2.68, 2.665 becomes 2.66.
 */
using System;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemPis
    {
        private decimal _valor;
        private decimal _valorSt;

        public int Id { get; set; }
        public decimal ValorBaseCalculo { get; set; }
        public decimal Percentual { get; set; }
        public decimal PercentualBaseCalculo { get; set; }
        public decimal Valor
        {
            get => _valor;
            set => _valor = Math.Round(value, 2);
        }
        public decimal ValorBaseCalculoSt { get; set; }
        public decimal PercentualSt { get; set; }
        public decimal PercentualBaseCalculoSt { get; set; }
        public decimal ValorSt
        {
            get => _valorSt;
            set => _valorSt = Math.Round(value, 2);
        }
        public int CodigoCst { get; set; }
        public int IdNaturezaReceita { get; set; }
        public NaturezaReceita NaturezaReceita { get; set; }
    }

}
