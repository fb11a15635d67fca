/*
 * Holds one PIS or COFINS setting with a fixed 100 percent calculation base. The same type serves
 * both taxes and both directions.
 */
using TalriBex.ServicesNorronor.Types;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class PisCofins {
        public PisCofins(decimal percentual, int cst) {
            PercentualBaseCalculo = 100;
            Percentual = percentual;
            Cst = cst;
        }

        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }
        public int Cst { get; }
    }
}
