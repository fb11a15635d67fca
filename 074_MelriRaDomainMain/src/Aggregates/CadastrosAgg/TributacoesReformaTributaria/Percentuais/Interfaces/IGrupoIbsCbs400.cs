namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 400: exemption.
    /// </summary>
    public interface IGrupoIbsCbs400 : IPercentualReformaTributaria
    {
    }
}
