/*
 * Holds import-tax figures for an item: base, customs expense, value and IOF, none rounded by the
 * class.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemImpostoImp
    {
        public int Id { get; set; }
        public decimal ValorBaseCalculo { get; set; }
        public decimal ValorDespesaAduaneira { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorIof { get; set; }
    }
}
