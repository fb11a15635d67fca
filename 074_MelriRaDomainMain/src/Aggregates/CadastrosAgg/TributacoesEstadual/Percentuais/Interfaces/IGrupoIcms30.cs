namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Exempt or not taxed, with tax substitution (situation 30).
    /// </summary>
    public interface IGrupoIcms30 : IPercentualSubstituicaoTributaria, IPercentualInterno
    {
    }
}
