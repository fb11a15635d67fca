/*
 * The back-office sell event. It is identified only by its type.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public class VenderItemMenuRapidoRetaguardaEvent : VenderItemMenuRapidoEvent
    {
        public VenderItemMenuRapidoRetaguardaEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel) : base(itemMenuRapidoViewModel)
        {
        }
    }
}
