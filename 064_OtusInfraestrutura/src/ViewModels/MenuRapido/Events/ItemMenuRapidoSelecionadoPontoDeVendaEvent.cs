/*
 * The event for a quick-menu item selected at the point of sale. Unlike the abstract bases, its
 * item property can be reassigned after construction.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public class ItemMenuRapidoSelecionadoPontoDeVendaEvent
    {
        public ItemMenuRapidoSelecionadoPontoDeVendaEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel)
        {
            ItemMenuRapidoViewModel = itemMenuRapidoViewModel;
        }

        public ItemMenuRapidoViewModel ItemMenuRapidoViewModel { get; set; }
    }
}
