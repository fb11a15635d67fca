namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 222: reduced calculation base.
    /// </summary>
    public interface IGrupoIbsCbs222 : IPercentualReformaTributaria
    {
    }
}
