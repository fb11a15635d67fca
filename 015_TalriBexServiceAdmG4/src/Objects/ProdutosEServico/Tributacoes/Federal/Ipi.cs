
/*
 * Immutable IPI setting with rate, per-unit value, enquadramento code and an optional CST.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal
{
    public class Ipi
    {
        public Ipi(decimal percentual, decimal valorUnidade, int codigoEnquadramento, int? cst)
        {
            // The base percentage is always 100; no constructor argument sets it.
            PercentualBaseCalculo = 100;
            Percentual = percentual;
            ValorUnidade = valorUnidade;
            CodigoEnquadramento = codigoEnquadramento;
            Cst = cst;
        }

        public decimal PercentualBaseCalculo { get; }

        public decimal Percentual { get; }

        public decimal ValorUnidade { get; }

        public int CodigoEnquadramento { get; }

        public int? Cst { get; }
    }
}
