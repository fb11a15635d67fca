/*
 * Mobile-sale view of a movement: its access key, the mobile order id and an IsVendaMobile flag.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public interface IMovimentacaoPedidoMobile
    {
        string ChaveAcesso { get; }
        string IdPedidoMobile { get; }
        bool IsVendaMobile { get; }
    }
}
