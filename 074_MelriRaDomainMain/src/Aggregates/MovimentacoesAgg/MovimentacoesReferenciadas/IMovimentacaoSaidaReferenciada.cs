namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    /// <summary>
    /// A referenced document that records an outgoing movement.
    /// </summary>
    public interface IMovimentacaoSaidaReferenciada
    {
    }
}
