/*
 * PontoVenda variant of the Adicionais selection message; it adds no members, so subscribers tell
 * it apart by its type alone.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public class ItemCardapioSelecionadoAdicionaisPontoVendaEvent : ItemCardapioSelecionadoAdicionaisEvent
    {
        public ItemCardapioSelecionadoAdicionaisPontoVendaEvent(ItemCardapioViewModel itemCardapioViewModel) : base(itemCardapioViewModel)
        {
        }
    }
}
