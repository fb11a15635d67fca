/*
 * PontoVendas variant of the Componentes selection message; it adds no members, so subscribers
 * tell the two variants apart by type.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public class ItemCardapioSelecionadoComponentesPontoVendasEvent : ItemCardapioSelecionadoComponentesEvent
    {
        public ItemCardapioSelecionadoComponentesPontoVendasEvent(ItemCardapioViewModel itemCardapioViewModel) : base(
            itemCardapioViewModel)
        {
        }
    }
}
