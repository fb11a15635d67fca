/*
 * Empty class with no members, so only its type carries meaning.
 */
namespace Otus.Infraestrutura.Models.Sessoes
{
    public class ExecutouLogOffEvent
    {
    }
}
