/*
 * Holds a named sale-price index made of four decimal percentages (imposto, comissão, custo fixo,
 * lucro) plus a type value; the class only stores them and computes no price.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeVenda
{
    public class IndiceCalculoPrecoDeVenda
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public decimal PercentualImposto { get; set; }
        public decimal PercentualComissao { get; set; }
        public decimal PercentualCustoFixo { get; set; }
        public decimal PercentualLucro { get; set; }
        public TipoIndiceCalculoPrecoDeVenda TipoIndiceCalculoPrecoDeVenda { get; set; }
    }
}
