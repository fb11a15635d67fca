/*
 * The back-office (retaguarda) form of the add-ons-selected event. It differs from its base only
 * in its type.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public class ItemMenuRapidoSelecionadoAdicionaisRetaguardaEvent : ItemMenuRapidoSelecionadoAdicionaisEvent
    {
        public ItemMenuRapidoSelecionadoAdicionaisRetaguardaEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel) : base(itemMenuRapidoViewModel)
        {
        }
    }
}
