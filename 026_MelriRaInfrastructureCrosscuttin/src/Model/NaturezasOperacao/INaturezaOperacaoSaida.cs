namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// A nature of an outgoing operation.
    /// </summary>
    public interface INaturezaOperacaoSaida : INaturezaOperacao
    {
    }
}
