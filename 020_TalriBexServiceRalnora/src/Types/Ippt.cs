/*
 * Three production-origin values, 0 to 2; the first two carry one-letter Description attributes.
 */
using System.ComponentModel;

namespace TalriBex.ServiceRalnora.Types
{
    public enum Ippt
    {
        [Description("P")]
        Proprio = 0,
        [Description("T")]
        Terceiro = 1,
        Produzido = 2
    }
}
