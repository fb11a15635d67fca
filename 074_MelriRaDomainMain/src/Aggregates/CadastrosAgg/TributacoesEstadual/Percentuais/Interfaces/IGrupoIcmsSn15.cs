namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Simples Nacional single-phase tax on fuel, own and withheld.
    /// </summary>
    public interface IGrupoIcmsSn15 : IPercentualMonofasicoRetido
    {
    }
}
