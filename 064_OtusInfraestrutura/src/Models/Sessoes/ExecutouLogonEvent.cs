/*
 * Declares no members; an instance conveys nothing beyond its own type.
 */
namespace Otus.Infraestrutura.Models.Sessoes
{
    public class ExecutouLogonEvent
    {
    }
}
