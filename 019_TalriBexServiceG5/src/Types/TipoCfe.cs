/*
 * Sat is 0 and Mfe is 1, each with a matching Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoCfe
    {
        [Description("Sat")]
        Sat,
        [Description("Mfe")]
        Mfe
    }
}
