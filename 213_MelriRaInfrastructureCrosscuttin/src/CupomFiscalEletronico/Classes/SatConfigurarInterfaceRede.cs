/*
 * Carries the network configuration data, with the session number inherited from SatNumeroSessao.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatConfigurarInterfaceRede : SatNumeroSessao, ISatConfigurarInterfaceRede
    {
        public string DadosConfiguracao { get; set; }
    }
}
