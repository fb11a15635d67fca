/*
 * Selects the SAT network interface, with ETHE at 0 or WIFI at 1.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum InterfaceRedeSat
    {
        [Description("ETHE")]
        Ethe = 0,
        [Description("WIFI")]
        Wifi = 1
    }
}
