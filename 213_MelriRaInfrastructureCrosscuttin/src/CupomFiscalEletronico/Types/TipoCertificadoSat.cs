/*
 * Certificate kinds 1 to 3: AC-SAT, ICP-Brasil or renewal; the default value 0 is not a named
 * member.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum TipoCertificadoSat
    {
        [DescricaoAttribute("AC-SAT Sefaz")] AcSatSefaz = 1,
        [DescricaoAttribute("ICP-Brasil")] IcpBrasil = 2,
        [DescricaoAttribute("Renovar Certificado")] RenovacaoCertificadoIcpBrasil = 3
    }
}
