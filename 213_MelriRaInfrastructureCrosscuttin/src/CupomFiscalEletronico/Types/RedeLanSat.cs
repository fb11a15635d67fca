/*
 * LAN addressing modes 0 to 2, each labelled with a text such as DHCP or PPPoE.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum RedeLanSat
    {
        [DescricaoAttribute("DHCP")] Dhcp = 0,
        [DescricaoAttribute("PPPoE")] Pppoe = 1,
        [DescricaoAttribute("IPFIX")] Ipfix = 2
    }
}
