namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// Marker with no members for records carrying a municipal IBS rate.
    /// </summary>
    public partial interface IPercentualIbsMunicipio
    {

    }
}
