namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 011: taxed at the uniform rates, reduced.
    /// </summary>
    public interface IGrupoIbsCbs011 : IPercentualReformaTributaria
    {
    }
}
