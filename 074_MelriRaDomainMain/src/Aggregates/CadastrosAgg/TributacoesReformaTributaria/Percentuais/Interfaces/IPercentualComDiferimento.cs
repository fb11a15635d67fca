/*
 * Deferral contract that gives IBS, municipal IBS and CBS each a percentage and a value, six
 * read-only decimals listed in matching order.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IPercentualComDiferimento
    {
        decimal PercentualDiferimentoIbs { get; }

        decimal PercentualDiferimentoIbsMunicipio { get; }

        decimal PercentualDiferimentoCbs { get; }

        decimal ValorDiferimentoIbs { get; }

        decimal ValorDiferimentoIbsMunicipio { get; }

        decimal ValorDiferimentoCbs { get; }
    }
}
