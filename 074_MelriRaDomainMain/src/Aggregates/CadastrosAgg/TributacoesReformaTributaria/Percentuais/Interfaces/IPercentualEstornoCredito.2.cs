/*
 * IBS and CBS amounts to be reversed, as read-only decimals, in a partial interface.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public partial interface IPercentualEstornoCredito
    {
        decimal ValorIbsASerEstornado { get; }

        decimal ValorCbsASerEstornado { get; }
    }
}
