/*
 * Input for activating a SAT: a session number plus a certificate type, a separate integer
 * certificate code, a CNPJ and a state code.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatAtivar : ISatNumeroSessao
    {
        TipoCertificadoSat TipoCertificado { get; set; }
        int TipoCertificadoCodigo { get; set; }
        string Cnpj { get; set; }
        int CodigoUf { get; set; }
    }
}
