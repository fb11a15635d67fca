/*
 * The back-office form of the components-selected event. It adds nothing to its base except a
 * distinct type.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public class ItemMenuRapidoSelecionadoComponentesRetaguardaEvent : ItemMenuRapidoSelecionadoComponentesEvent
    {
        public ItemMenuRapidoSelecionadoComponentesRetaguardaEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel) : base(itemMenuRapidoViewModel)
        {
        }
    }
}
