namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Simples Nacional, charged earlier by tax substitution (500).
    /// </summary>
    public interface IGrupoIcmsSn500 : IPercentual, IPercentualCobradoAnteriormentePorSubstituicaoTributaria
    {
    }
}
