/*
 * An abstract event base for a quick-menu item whose components were selected. The item is
 * read-only once the event is constructed.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public abstract class ItemMenuRapidoSelecionadoComponentesEvent
    {
        protected ItemMenuRapidoSelecionadoComponentesEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel)
        {
            ItemMenuRapidoViewModel = itemMenuRapidoViewModel;
        }

        public ItemMenuRapidoViewModel ItemMenuRapidoViewModel { get; }
    }
}
