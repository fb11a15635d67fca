namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 410: immunity and non-incidence.
    /// </summary>
    public interface IGrupoIbsCbs410 : IPercentualReformaTributaria
    {
    }
}
