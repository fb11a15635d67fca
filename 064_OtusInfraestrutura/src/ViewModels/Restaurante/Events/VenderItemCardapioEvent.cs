/*
 * Abstract base for the VenderItemCardapio messages: it carries the ItemCardapioViewModel to sell,
 * which is set once and read-only.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public abstract class VenderItemCardapioEvent
    {
        protected VenderItemCardapioEvent(ItemCardapioViewModel itemCardapioViewModel)
        {
            ItemCardapioViewModel = itemCardapioViewModel;
        }

        public ItemCardapioViewModel ItemCardapioViewModel { get; }
    }
}
