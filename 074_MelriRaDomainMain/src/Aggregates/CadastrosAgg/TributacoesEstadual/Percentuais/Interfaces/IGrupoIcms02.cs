namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Single-phase tax on fuel charged by the quantity (situation 02).
    /// </summary>
    public interface IGrupoIcms02 : IPercentualMonofasico
    {
    }
}
