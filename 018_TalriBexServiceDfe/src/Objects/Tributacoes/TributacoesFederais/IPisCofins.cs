/*
 * Describes PIS/COFINS rule data shared by both taxes: CST, base percentage, rate, per-unit
 * amount, and the substitution base percentage and rate.
 */
namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
{
    public interface IPisCofins
    {
        int CodigoCst { get; }
        decimal PercentualBaseCalculo { get; }
        decimal Percentual { get; }
        decimal ValorUnidade { get; }
        decimal PercentualBaseCalculoSubstituicaoTributaria { get;}
        decimal PercentualSubstituicaoTributaria { get;}
    }
}
