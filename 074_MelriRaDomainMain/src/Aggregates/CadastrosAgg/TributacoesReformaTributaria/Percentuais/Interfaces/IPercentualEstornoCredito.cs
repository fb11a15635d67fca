namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// Marker with no members for credit reversal.
    /// </summary>
    public partial interface IPercentualEstornoCredito
    {

    }
}
