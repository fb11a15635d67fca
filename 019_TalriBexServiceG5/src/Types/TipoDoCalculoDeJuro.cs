/*
 * Interest calculation, with Simples as 0 and Composto as 1.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDoCalculoDeJuro
    {
        Simples,
        Composto
    }
}
