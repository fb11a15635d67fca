/*
 * Uses the same three names as SerialSistema but in a different order, so casting between the two
 * types swaps Comercial and Administrador.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Sistema
    {
        [Description("Comercial")]
        Comercial,
        [Description("Gerencial")]
        Gerencial,
        [Description("Administrador")]
        Administrador
    }
}
