/*
 * Immutable tax rate with its code; the base-calculation percentage is always 100, whatever the
 * caller passes.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class PisCofins
    {
        public PisCofins(decimal percentual, int cst)
        {
            PercentualBaseCalculo = 100;
            Percentual = percentual;
            Cst = cst;
        }
        
        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }
        public int Cst { get; }
    }
}
