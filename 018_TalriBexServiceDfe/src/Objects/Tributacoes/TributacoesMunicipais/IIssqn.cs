/*
 * Describes ISSQN rule data: the tax situation code, the municipality where the service occurs,
 * the base percentage and the rate.
 */
namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesMunicipais
{
    public interface IIssqn
    {
        int CodigoSituacaoTributaria { get; }
        int CodigoMunicipioOcorrencia { get; }
        decimal PercentualBaseCalculo { get; }
        decimal Percentual { get; }
    }
}
