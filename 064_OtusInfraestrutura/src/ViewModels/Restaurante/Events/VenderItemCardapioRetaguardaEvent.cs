/*
 * Retaguarda variant of VenderItemCardapioEvent; it adds no members, so only its type
 * distinguishes it.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events
{
    public class VenderItemCardapioRetaguardaEvent : VenderItemCardapioEvent
    {
        public VenderItemCardapioRetaguardaEvent(ItemCardapioViewModel itemCardapioViewModel) : base(itemCardapioViewModel)
        {
        }
    }
}
