namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 221: fixed rate, proportional.
    /// </summary>
    public interface IGrupoIbsCbs221 : IPercentualReformaTributaria
    {
    }
}
