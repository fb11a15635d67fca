/*
 * Carries the certificate to transmit, with the session number inherited from SatNumeroSessao.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatCertificadoDigitalIcpBrasil : SatNumeroSessao, ISatCertificadoDigitalIcpBrasil
    {
        public string Certificado { get; set; }
    }
}
