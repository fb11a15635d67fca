/*
 * Rounding mode whose Description holds a one-letter code, T or A.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum Iat
    {
        [Description("T")]
        Truncamento,
        [Description("A")]
        Arredondamento
    }
}
