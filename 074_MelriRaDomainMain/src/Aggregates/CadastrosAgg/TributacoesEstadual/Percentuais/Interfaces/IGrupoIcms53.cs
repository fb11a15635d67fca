namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Single-phase tax on fuel with deferral (situation 53).
    /// </summary>
    public interface IGrupoIcms53 : IPercentualMonofasicoDiferido
    {
    }
}
