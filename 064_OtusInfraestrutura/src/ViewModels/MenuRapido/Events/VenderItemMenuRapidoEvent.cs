/*
 * An abstract base for the event raised to sell a quick-menu item. It carries the item, which is
 * fixed at construction.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public abstract class VenderItemMenuRapidoEvent
    {
        protected VenderItemMenuRapidoEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel)
        {
            ItemMenuRapidoViewModel = itemMenuRapidoViewModel;
        }

        public ItemMenuRapidoViewModel ItemMenuRapidoViewModel { get; }
    }
}
