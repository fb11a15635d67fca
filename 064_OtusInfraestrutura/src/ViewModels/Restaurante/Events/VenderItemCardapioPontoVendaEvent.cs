/*
 * PontoVenda variant of VenderItemCardapioEvent; it adds no members, so only its type
 * distinguishes it.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public class VenderItemCardapioPontoVendaEvent : VenderItemCardapioEvent
    {
        public VenderItemCardapioPontoVendaEvent(ItemCardapioViewModel itemCardapioViewModel) : base(itemCardapioViewModel)
        {
        }
    }
}
