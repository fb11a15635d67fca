namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Taxed in full (situation 00): the rate, base and amount, with the poverty-fund share.
    /// </summary>
    public interface IGrupoIcms00 : IPercentualTributado
    {
    }
}
