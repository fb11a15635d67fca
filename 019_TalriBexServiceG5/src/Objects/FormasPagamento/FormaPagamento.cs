/*
 * Record of DiasPrimeiraParcela, QuantidadeParcela and DiasIntervalo integers plus a decimal
 * TaxaJuro; it stores them and computes no schedule.
 */
namespace TalriBex.ServiceG5.Objects.FormasPagamento
{
    public class FormaPagamento
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public int DiasPrimeiraParcela { get; set; }
        public int QuantidadeParcela { get; set; }
        public int DiasIntervalo { get; set; }
        public decimal TaxaJuro { get; set; }
    }
}
