namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Deferred (situation 51).
    /// </summary>
    public interface IGrupoIcms51 : IPercentualTributado, IPercentualComDiferimento
    {
    }
}
