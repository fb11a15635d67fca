namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// IBS and CBS group of the classifications of situation 820: taxed under a specific regime, by declaration.
    /// </summary>
    public interface IGrupoIbsCbs820 : IPercentualReformaTributaria
    {
    }
}
