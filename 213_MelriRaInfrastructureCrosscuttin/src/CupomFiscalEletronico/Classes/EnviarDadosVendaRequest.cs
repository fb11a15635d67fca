/*
 * Wraps a CFeDto together with an IsMfe flag. The flag defaults to false, so callers that omit it
 * get the non-MFe case.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class EnviarDadosVendaRequest
    {
        public EnviarDadosVendaRequest(CupomFiscalEletronico.CFeDto cFe, bool isMfe = false)
        {
            CFe = cFe;
            IsMfe = isMfe;
        }

        public CupomFiscalEletronico.CFeDto CFe { get; }
        public bool IsMfe { get; }
    }
}
