/*
 * Holds no data; its type alone is the whole message.
 */
namespace Otus.Infraestrutura.Models.Sessoes
{
    public class AutenticouEvent
    {
    }
}
