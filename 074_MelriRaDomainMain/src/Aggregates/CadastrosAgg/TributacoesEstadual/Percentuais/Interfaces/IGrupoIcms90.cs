namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Other situations (90): own tax, substitution and deferral.
    /// </summary>
    public interface IGrupoIcms90 : IPercentualTributado, IPercentualReducaoBaseCalculo, IPercentualSubstituicaoTributaria, IPercentualReducaoBaseCalculoSubstituicaoTributaria, IPercentualInterno, IPercentualComDiferimento, IPercentualFundoCombatePobrezaDiferimento
    {
    }
}
