namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 010: taxed at the uniform rates.
    /// </summary>
    public interface IGrupoIbsCbs010 : IPercentualReformaTributaria
    {
    }
}
