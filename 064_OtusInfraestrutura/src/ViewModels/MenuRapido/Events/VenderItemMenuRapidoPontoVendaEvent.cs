/*
 * The point-of-sale sell event. It is identified only by its type.
 */
namespace Otus.Infraestrutura.ViewModels.MenuRapido.Events
{
    public class VenderItemMenuRapidoPontoVendaEvent : VenderItemMenuRapidoEvent
    {
        public VenderItemMenuRapidoPontoVendaEvent(ItemMenuRapidoViewModel itemMenuRapidoViewModel) : base(itemMenuRapidoViewModel)
        {
        }
    }
}
