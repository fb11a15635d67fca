/*
 * The point-of-sale form of the add-ons-selected event. It differs from its base only in its type.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public class ItemMenuRapidoSelecionadoAdicionaisPontoVendaEvent : ItemMenuRapidoSelecionadoAdicionaisEvent
    {
        public ItemMenuRapidoSelecionadoAdicionaisPontoVendaEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel) : base(itemMenuRapidoViewModel)
        {
        }
    }
}
