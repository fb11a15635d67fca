namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 515: deferral with a reduced rate.
    /// </summary>
    public interface IGrupoIbsCbs515 : IPercentualReformaTributaria
    {
    }
}
