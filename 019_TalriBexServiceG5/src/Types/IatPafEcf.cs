/*
 * Codes rounding as A and truncation as T, in the reverse numeric order of Iat.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IatPafEcf
    {
        [Description("A")]
        Arredondamento,
        [Description("T")]
        Truncamento
    }
}
