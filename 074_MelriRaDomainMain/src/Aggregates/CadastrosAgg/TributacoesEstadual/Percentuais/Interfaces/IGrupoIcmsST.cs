namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    /// <summary>
    /// Substitution tax withheld earlier, passed on to the destination state.
    /// </summary>
    public interface IGrupoIcmsST : IPercentual, IPercentualCobradoAnteriormentePorSubstituicaoTributaria
    {
    }
}
