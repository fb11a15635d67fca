namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 800: credit transfer.
    /// </summary>
    public interface IGrupoIbsCbs800 : IPercentualReformaTributaria
    {
    }
}
