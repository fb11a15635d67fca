/*
 * Input for sending an ICP-Brasil certificate, given as a string, with a session number.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatCertificadoDigitalIcpBrasil : ISatNumeroSessao
    {
        string Certificado { get; set; }
    }
}
