namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// Marker with no members, used to tag taxed percentage records.
    /// </summary>
    public partial interface IPercentualTributado
    {
    }
}
