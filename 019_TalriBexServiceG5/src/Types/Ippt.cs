/*
 * Own (0) or third-party (1), with Portuguese Description labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Ippt
    {
        [Description("Próprio")]
        Proprio,
        [Description("Terceiro")]
        Terceiro
    }
}
