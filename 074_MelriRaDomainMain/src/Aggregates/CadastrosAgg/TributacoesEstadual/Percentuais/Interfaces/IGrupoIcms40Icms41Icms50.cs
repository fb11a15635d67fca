namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Exempt, not taxed or suspended (situations 40, 41 and 50).
    /// </summary>
    public interface IGrupoIcms40Icms41Icms50 : IPercentual
    {
    }
}
