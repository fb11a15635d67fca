/*
 * Two modes, Truncamento and Arredondamento, each carrying a one-letter Description: T or A.
 */
using System.ComponentModel;

namespace TalriBex.ServiceRalnora.Types
{
    public enum Iat
    {
        [Description("T")]
        Truncamento = 0,
        [Description("A")]
        Arredondamento = 1
    }
}
