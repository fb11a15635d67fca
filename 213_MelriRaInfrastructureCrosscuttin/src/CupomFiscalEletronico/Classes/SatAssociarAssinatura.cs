/*
 * Request for AssociarAssinatura: Sat sends the inherited session number, CnpjValue and
 * AssinaturaCnpjs together with its own activation code.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatAssociarAssinatura : SatNumeroSessao, ISatAssociarAssinatura
    {
        public string CnpjValue { get; set; }
        public string AssinaturaCnpjs { get; set; }
    }
}
