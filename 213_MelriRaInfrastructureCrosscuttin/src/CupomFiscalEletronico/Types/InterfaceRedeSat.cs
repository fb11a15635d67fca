/*
 * Network interface type, 0 Ethe and 1 Wifi, each labelled through DescricaoAttribute.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum InterfaceRedeSat
    {
        [DescricaoAttribute("ETHE")] Ethe = 0,
        [DescricaoAttribute("WIFI")] Wifi = 1
    }
}
