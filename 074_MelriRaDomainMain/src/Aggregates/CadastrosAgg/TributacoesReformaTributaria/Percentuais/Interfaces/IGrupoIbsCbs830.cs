namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 830: exclusion from the calculation base.
    /// </summary>
    public interface IGrupoIbsCbs830 : IPercentualReformaTributaria
    {
    }
}
