/*
 * An abstract event base that carries the quick-menu item whose add-ons were selected. The item is
 * fixed at construction and cannot be changed afterwards.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public abstract class ItemMenuRapidoSelecionadoAdicionaisEvent
    {
        protected ItemMenuRapidoSelecionadoAdicionaisEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel)
        {
            ItemMenuRapidoViewModel = itemMenuRapidoViewModel;
        }

        public ItemMenuRapidoViewModel ItemMenuRapidoViewModel { get; }
    }
}
