/*
 * Transport modes valued 0 to 5, then Outros at 9.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeTransporte
    {
        Rodoviario,
        Ferroviario,
        RodoFerroviario,
        Aquaviario,
        Dutoviario,
        Aereo,
        Outros = 9
    }
}
