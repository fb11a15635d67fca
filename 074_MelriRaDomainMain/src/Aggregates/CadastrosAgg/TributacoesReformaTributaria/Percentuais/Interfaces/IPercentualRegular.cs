/*
 * Exposes the regular-regime rate set used for regular tax amounts.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public partial interface IPercentualRegular
    {
        PercentualRegular PercentualRegular { get; }
    }
}
