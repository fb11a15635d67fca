/*
 * Signature association request that adds a CNPJ value and signature text to the ISatNumeroSessao
 * session data.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatAssociarAssinatura : ISatNumeroSessao
    {
        string CnpjValue { get; set; }

        string AssinaturaCnpjs { get; set; }
    }
}
