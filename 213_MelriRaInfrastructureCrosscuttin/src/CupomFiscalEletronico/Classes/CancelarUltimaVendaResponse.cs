/*
 * Has the same shape as the cancellation request: a CFeCancDto plus the authorizing user's string.
 * Both are assigned once in the constructor and cannot be changed afterwards, and neither is
 * checked for null or format.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class CancelarUltimaVendaResponse
    {
        public CancelarUltimaVendaResponse(CupomFiscalEletronico.CFeCancDto cFeCanc, string usuarioAutorizouCancelamento)
        {
            CFeCanc = cFeCanc;
            UsuarioAutorizouCancelamento = usuarioAutorizouCancelamento;
        }

        public CupomFiscalEletronico.CFeCancDto CFeCanc { get; }
        public string UsuarioAutorizouCancelamento { get; }
    }
}
