namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Simples Nacional without credit, with tax substitution (202 and 203).
    /// </summary>
    public interface IGrupoIcmsSn202IcmsSn203 : IPercentualSubstituicaoTributaria, IPercentualInterno
    {
    }
}
