namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Charged earlier by tax substitution (situation 60).
    /// </summary>
    public interface IGrupoIcms60 : IPercentual, IPercentualCobradoAnteriormentePorSubstituicaoTributaria
    {
    }
}
