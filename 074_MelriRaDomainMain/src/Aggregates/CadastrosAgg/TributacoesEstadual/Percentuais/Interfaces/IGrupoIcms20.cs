namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Taxed on a reduced base (situation 20).
    /// </summary>
    public interface IGrupoIcms20 : IPercentualTributado, IPercentualReducaoBaseCalculo
    {
    }
}
