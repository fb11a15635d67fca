/*
 * Movement direction: 0 for entry and 1 for exit.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum TipoMovimento
    {
        Entrada = 0,
        Saida = 1
    }
}
