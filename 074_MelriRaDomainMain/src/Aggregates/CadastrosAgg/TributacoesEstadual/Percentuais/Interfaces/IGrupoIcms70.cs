namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Reduced base with tax substitution (situation 70).
    /// </summary>
    public interface IGrupoIcms70 : IPercentualTributado, IPercentualReducaoBaseCalculo, IPercentualSubstituicaoTributaria, IPercentualReducaoBaseCalculoSubstituicaoTributaria, IPercentualInterno
    {
    }
}
