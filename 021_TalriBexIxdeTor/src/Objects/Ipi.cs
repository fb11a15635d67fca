/*
 * Immutable rate, framing code and CST, set once in the constructor.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class Ipi
    {
        public Ipi(decimal percentual, int codigoEnquadramento, int cst)
        {
            // Fixed at 100 for every instance; no constructor argument can change it.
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
