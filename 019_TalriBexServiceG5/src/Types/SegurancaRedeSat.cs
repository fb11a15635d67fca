/*
 * Seven wireless security modes valued 0 to 6; each Description holds an uppercase label, such as
 * "WPA2-ENTERPRISE" on the member WpaEnterprise2.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SegurancaRedeSat
    {
        [Description("NONE")]
        None,
        [Description("WEP")]
        Wep,
        [Description("WPA-PERSONAL")]
        WpaPersonal,
        [Description("WPA2-PERSONAL")]
        Wpa2Personal,
        [Description("WPA-ENTERPRISE")]
        WpaEnterprise,
        [Description("WPA2-ENTERPRISE")]
        WpaEnterprise2,
        [Description("Autenticação 802.1X")]
        Autenticacao8021X
    }
}
