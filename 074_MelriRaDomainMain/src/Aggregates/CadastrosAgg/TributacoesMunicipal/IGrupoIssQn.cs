/*
 * ISSQN group: rate, base percentage, base value and ISS value as read-only decimals.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public interface IGrupoIssQn
    {
        decimal Percentual { get; }

        decimal PercentualBaseCalculo { get; }

        decimal ValorBaseCalculo { get; }

        decimal ValorIss { get; }
    }
}
