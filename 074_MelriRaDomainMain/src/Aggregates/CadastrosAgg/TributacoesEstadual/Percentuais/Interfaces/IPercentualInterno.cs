/*
 * Exposes one read-only internal percentage, inherited by IPercentualInterestadual.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualInterno
    {
        decimal PercentualInterno { get; }
    }
}
