/*
 * Main (0) or auxiliary (1) menu item kind.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoItemMenu
    {
        Principal = 0,
        Auxiliar = 1,
    }
}
