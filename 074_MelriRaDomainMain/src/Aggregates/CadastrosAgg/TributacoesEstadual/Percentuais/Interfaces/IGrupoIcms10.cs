namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Taxed with tax substitution (situation 10).
    /// </summary>
    public interface IGrupoIcms10 : IPercentualTributado, IPercentualSubstituicaoTributaria, IPercentualInterno
    {
    }
}
