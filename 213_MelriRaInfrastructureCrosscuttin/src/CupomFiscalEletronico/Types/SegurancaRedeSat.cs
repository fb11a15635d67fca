/*
 * Wireless security modes numbered 0 to 6, from none through WEP and WPA variants to 802.1X, each
 * labelled with its usual text form, for example WPA2-PERSONAL for 3.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum SegurancaRedeSat
    {
        [DescricaoAttribute("NONE")] None = 0,
        [DescricaoAttribute("WEP")] Wep = 1,
        [DescricaoAttribute("WPA-PERSONAL")] WpaPersonal = 2,
        [DescricaoAttribute("WPA2-PERSONAL")] Wpa2Personal = 3,
        [DescricaoAttribute("WPA-ENTERPRISE")] WpaEnterprise = 4,
        [DescricaoAttribute("WPA2-ENTERPRISE")] WpaEnterprise2 = 5,
        [DescricaoAttribute("Autenticação 802.1X")] Autenticacao8021X = 6
    }
}
