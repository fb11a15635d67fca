namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 550: suspension.
    /// </summary>
    public interface IGrupoIbsCbs550 : IPercentualReformaTributaria
    {
    }
}
