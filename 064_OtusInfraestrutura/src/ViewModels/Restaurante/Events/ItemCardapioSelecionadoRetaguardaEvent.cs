/*
 * Message carrying a selected ItemCardapioViewModel for the Retaguarda side. Unlike the abstract
 * bases, its property can be reassigned after construction.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public class ItemCardapioSelecionadoRetaguardaEvent
    {
        public ItemCardapioSelecionadoRetaguardaEvent(ItemCardapioViewModel itemCardapioViewModel)
        {
            ItemCardapioViewModel = itemCardapioViewModel;
        }

        public ItemCardapioViewModel ItemCardapioViewModel { get; set; }
    }
}
