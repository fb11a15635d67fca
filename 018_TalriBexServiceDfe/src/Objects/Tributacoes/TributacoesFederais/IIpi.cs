/*
 * Describes IPI rule data: CST, base percentage, rate, amount per unit and framework code.
 */
namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
{
    public interface IIpi
    {
        int CodigoCst { get; }
        decimal PercentualBaseCalculo { get; }
        decimal Percentual { get; }
        decimal ValorUnidade { get; }
        int CodigoEnquadramento { get; }
    }
}
