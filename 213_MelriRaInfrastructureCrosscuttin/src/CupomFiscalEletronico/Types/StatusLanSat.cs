/*
 * LAN link state: 0 connected, 1 not connected, each with an uppercase label.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum StatusLanSat
    {
        [DescricaoAttribute("CONECTADO")] Conectado = 0,
        [DescricaoAttribute("NAO_CONECTADO")] NaoConectado = 1
    }
}
