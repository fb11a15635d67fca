/*
 * Ownership flag whose Description holds a one-letter code, P or T.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum Ippt
    {
        [Description("P")]
        Proprio,
        [Description("T")]
        Terceiro
    }
}
