/*
 * Three network modes, each carrying an uppercase acronym as its Description text.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum RedeLanCfe
    {
        [Description("DHCP")]
        Dhcp,
        [Description("PPPoE")]
        Pppoe,
        [Description("IPFIX")]
        Ipfix
    }
}
