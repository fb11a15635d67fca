/*
 * Two-member enum that ties each member to a one-letter code in a DescriptionAttribute.
 */
using System.ComponentModel;

namespace TalriBex.ServicesNorronor.Types
{
    public enum Ippt
    {
        [Description("P")]
        Proprio,
        [Description("T")]
        Terceiro
    }
}
