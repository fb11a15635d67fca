/*
 * Holds TotalSeguro, Total and Troco for a movimentação, with CalculadoPeloSistema as a flag; the
 * class computes none of them.
 */
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoTotalizacao
    {
        public int Id { get; set; }
        public bool CalculadoPeloSistema { get; set; }
        public decimal TotalSeguro { get; set; }
        public decimal Total { get; set; }
        public decimal Troco { get; set; }
    }
}
