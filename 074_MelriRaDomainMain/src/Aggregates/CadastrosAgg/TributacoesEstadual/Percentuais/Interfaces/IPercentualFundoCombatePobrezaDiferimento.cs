/*
 * Exposes a poverty-fund deferral percentage together with its deferred and effective values, all
 * as read-only decimals.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualFundoCombatePobrezaDiferimento
    {
        decimal PercentualFundoCombatePobrezaDiferimento { get; }

        decimal ValorFundoCombatePobrezaDiferimento { get; }

        decimal ValorFundoCombatePobrezaEfetivo { get; }
    }
}
