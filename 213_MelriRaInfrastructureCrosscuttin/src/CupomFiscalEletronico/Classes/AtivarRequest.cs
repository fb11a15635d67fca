/*
 * Carries one CNPJ string that is set in the constructor and is read-only afterwards.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class AtivarRequest
    {
        public AtivarRequest(string cnpj)
        {
            Cnpj = cnpj;
        }

        public string Cnpj { get; }
    }
}
