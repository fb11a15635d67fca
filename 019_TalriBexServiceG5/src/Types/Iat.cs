/*
 * Picks truncation (0) or rounding (1), with Portuguese Description labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Iat
    {
        [Description("Truncamento")]
        Truncamento,
        [Description("Arredondamento")]
        Arredondamento
    }
}
