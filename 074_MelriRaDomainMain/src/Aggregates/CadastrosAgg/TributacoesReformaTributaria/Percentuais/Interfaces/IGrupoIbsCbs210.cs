namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 210: rate reduction with a base reducer.
    /// </summary>
    public interface IGrupoIbsCbs210 : IPercentualReformaTributaria
    {
    }
}
