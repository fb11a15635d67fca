/*
 * Sold-product contract whose Obter returns its data as an untyped object.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public interface IProdutoVendido
    {
        object Obter();
    }
}
