namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 220: fixed rate.
    /// </summary>
    public interface IGrupoIbsCbs220 : IPercentualReformaTributaria
    {
    }
}
