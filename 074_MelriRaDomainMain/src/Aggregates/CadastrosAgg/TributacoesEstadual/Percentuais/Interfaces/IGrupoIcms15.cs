namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Single-phase tax on fuel, own and withheld (situation 15).
    /// </summary>
    public interface IGrupoIcms15 : IPercentualMonofasicoRetido
    {
    }
}
