/*
 * Immutable PIS or COFINS setting: a base percentage and rate, a second base and rate marked St,
 * and a CST that may be null.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal
{
    public class PisCofins
    {
        public PisCofins(decimal percentualBaseCalculo, decimal percentual, decimal percentualBaseCalculoSt, decimal percentualSt, int? cst)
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

        public int? Cst { get; }
    }
}
