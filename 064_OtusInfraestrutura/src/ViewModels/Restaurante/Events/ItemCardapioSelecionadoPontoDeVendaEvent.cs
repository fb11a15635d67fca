/*
 * Message carrying a selected ItemCardapioViewModel for the PontoDeVenda side. Unlike the abstract
 * event bases, its property has a public setter, so a handler can replace the item.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public class ItemCardapioSelecionadoPontoDeVendaEvent
    {
        public ItemCardapioSelecionadoPontoDeVendaEvent(ItemCardapioViewModel itemCardapioViewModel)
        {
            ItemCardapioViewModel = itemCardapioViewModel;
        }

        public ItemCardapioViewModel ItemCardapioViewModel { get; set; }
    }
}
