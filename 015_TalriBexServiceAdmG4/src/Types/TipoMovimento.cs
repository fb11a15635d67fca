/*
 * Two movement kinds: Entrada at zero, which is the default, and Saida at one.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoMovimento
    {
        Entrada = 0,
        Saida = 1,
    }
}
