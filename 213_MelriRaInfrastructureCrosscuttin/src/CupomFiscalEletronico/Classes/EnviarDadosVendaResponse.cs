/*
 * Exposes a CFeDto whose setter is protected, so only this class or a subclass can replace it
 * after construction.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class EnviarDadosVendaResponse
    {
        public CupomFiscalEletronico.CFeDto CFe { get; protected set; }

        public EnviarDadosVendaResponse(CupomFiscalEletronico.CFeDto cFe)
        {
            CFe = cFe;
        }
    }
}
