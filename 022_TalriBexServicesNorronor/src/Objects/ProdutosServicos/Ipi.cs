/*
 * Holds IPI rate settings built by TributacaoFederalLista. The calculation base is fixed at 100
 * percent, while the rate, classification code and CST come from the caller.
 */
using TalriBex.ServicesNorronor.Types;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class Ipi {
        public Ipi(decimal percentual, int codigoEnquadramento, int cst) {
            PercentualBaseCalculo = 100;
            Percentual = percentual;
            CodigoEnquadramento = codigoEnquadramento;
            Cst = cst;
        }

        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }
        public int CodigoEnquadramento { get; }
        public int Cst { get; }
    }
}
