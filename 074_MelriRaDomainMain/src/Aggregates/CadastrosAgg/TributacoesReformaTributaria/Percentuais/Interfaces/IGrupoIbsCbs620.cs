namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 620: single-phase taxation.
    /// </summary>
    public interface IGrupoIbsCbs620 : IPercentualReformaTributaria
    {
    }
}
