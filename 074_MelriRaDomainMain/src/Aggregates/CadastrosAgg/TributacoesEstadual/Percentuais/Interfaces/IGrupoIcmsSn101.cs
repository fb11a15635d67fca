namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Simples Nacional with credit allowed (101).
    /// </summary>
    public interface IGrupoIcmsSn101 : IPercentualSimplesNacional
    {
    }
}
