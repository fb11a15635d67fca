/*
 * The point-of-sale form of the components-selected event. It adds nothing to its base except a
 * distinct type.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public class ItemMenuRapidoSelecionadoComponentesPontoVendasEvent : ItemMenuRapidoSelecionadoComponentesEvent
    {
        public ItemMenuRapidoSelecionadoComponentesPontoVendasEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel) : base(itemMenuRapidoViewModel)
        {
        }
    }
}
