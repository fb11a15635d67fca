/*
 * A data-less event class, so receiving an instance of this type is itself the whole message.
 */
namespace Otus.Modulo.AlteracoesRapidas.Events
{
    public class FinalizouAlteracoesEvent
    {
    }
}
