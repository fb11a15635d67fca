namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Single-phase tax on fuel charged earlier (situation 61).
    /// </summary>
    public interface IGrupoIcms61 : IPercentualMonofasicoRetidoAnteriormente
    {
    }
}
