namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Simples Nacional with credit and tax substitution (201).
    /// </summary>
    public interface IGrupoIcmsSn201 : IPercentualSimplesNacional, IPercentualSubstituicaoTributaria, IPercentualInterno
    {
    }
}
