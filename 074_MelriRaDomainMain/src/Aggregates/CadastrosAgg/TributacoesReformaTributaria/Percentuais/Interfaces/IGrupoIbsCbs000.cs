namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 000: taxed in full.
    /// </summary>
    public interface IGrupoIbsCbs000 : IPercentualReformaTributaria
    {
    }
}
