/*
 * Abstract base for the Adicionais selection messages: it holds the selected
 * ItemCardapioViewModel, which the subclass constructor sets once and which stays read-only.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public abstract class ItemCardapioSelecionadoAdicionaisEvent
    {
        protected ItemCardapioSelecionadoAdicionaisEvent(ItemCardapioViewModel itemCardapioViewModel)
        {
            ItemCardapioViewModel = itemCardapioViewModel;
        }

        public ItemCardapioViewModel ItemCardapioViewModel { get; }
    }
}
