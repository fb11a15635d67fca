namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A situation that ends a purchase order, after which it can no longer be received.
    /// </summary>
    public interface IPedidoCompraConcluido
    {
    }
}
