/*
 * Immutable IPI figures fixed once by the constructor: rate, value per unit, CodigoEnquadramento
 * and CST.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class Ipi
    {
        public Ipi(decimal percentual, decimal valorUnidade, int codigoEnquadramento, int cst)
        {
            // The base-calculation percentage is always 100, and no constructor argument can
            // change it.
            PercentualBaseCalculo = 100m;
            Percentual = percentual;
            ValorUnidade = valorUnidade;
            CodigoEnquadramento = codigoEnquadramento;
            Cst = cst;
        }

        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }
        public decimal ValorUnidade { get; }
        public int CodigoEnquadramento { get; }
        public int Cst { get; }
    }
}
