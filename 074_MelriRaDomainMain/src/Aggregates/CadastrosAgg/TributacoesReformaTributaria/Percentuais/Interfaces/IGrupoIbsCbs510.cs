namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 510: deferral.
    /// </summary>
    public interface IGrupoIbsCbs510 : IPercentualReformaTributaria
    {
    }
}
