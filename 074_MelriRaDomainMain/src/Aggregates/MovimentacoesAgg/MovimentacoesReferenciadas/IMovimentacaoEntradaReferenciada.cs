namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    /// <summary>
    /// A referenced document that records an incoming movement.
    /// </summary>
    public interface IMovimentacaoEntradaReferenciada
    {
    }
}
