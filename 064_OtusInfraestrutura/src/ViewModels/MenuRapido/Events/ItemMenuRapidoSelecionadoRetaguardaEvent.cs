/*
 * The event for a quick-menu item selected in back office. Its ItemMenuRapidoViewModel property
 * has a public setter, unlike the abstract event bases.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public class ItemMenuRapidoSelecionadoRetaguardaEvent
    {
        public ItemMenuRapidoSelecionadoRetaguardaEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel)
        {
            ItemMenuRapidoViewModel = itemMenuRapidoViewModel;
        }

        public ItemMenuRapidoViewModel ItemMenuRapidoViewModel { get; set; }
    }
}
