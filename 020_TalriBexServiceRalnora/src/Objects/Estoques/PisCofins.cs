/*
 * Immutable pairing of normal and ST base percentages and rates with a CST, all fixed by the
 * constructor. Unlike Ipi, the base percentage comes from the caller instead of defaulting to 100.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class PisCofins
    {
        public PisCofins(decimal percentualBaseCalculo, decimal percentual, decimal percentualBaseCalculoSt, decimal percentualSt, int cst)
        {
            PercentualBaseCalculo = percentualBaseCalculo;
            Percentual = percentual;
            PercentualBaseCalculoSt = percentualBaseCalculoSt;
            PercentualSt = percentualSt;
            Cst = cst;
        }

        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }
        public decimal PercentualBaseCalculoSt { get; }
        public decimal PercentualSt { get; }
        public int Cst { get; }
    }
}
