/*
 * Has no fields or properties; only its type distinguishes it.
 */
namespace Otus.Infraestrutura.Models.Sessoes
{
    public class HabilitarModuloEspecificoRSEvent
    {
    }
}
