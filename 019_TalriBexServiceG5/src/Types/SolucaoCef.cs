/*
 * Two options valued 1 and 2; 0, the default, has no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SolucaoCef
    {
        [Description("SIGCB")]
        Sigcb = 1,
        [Description("SICOB")]
        Sicob = 2
    }
}
