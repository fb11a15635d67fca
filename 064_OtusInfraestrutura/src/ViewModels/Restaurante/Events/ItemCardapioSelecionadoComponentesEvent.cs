/*
 * Abstract base for the Componentes selection messages: it holds the selected
 * ItemCardapioViewModel, which the subclass constructor sets once and which stays read-only.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public abstract class ItemCardapioSelecionadoComponentesEvent
    {
        protected ItemCardapioSelecionadoComponentesEvent(ItemCardapioViewModel itemCardapioViewModel)
        {
            ItemCardapioViewModel = itemCardapioViewModel;
        }

        public ItemCardapioViewModel ItemCardapioViewModel { get; }
    }
}
