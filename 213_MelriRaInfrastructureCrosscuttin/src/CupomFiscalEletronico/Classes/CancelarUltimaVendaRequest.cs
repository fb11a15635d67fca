/*
 * Pairs a CFeCancDto with the string naming who authorized the cancellation. Both are fixed at
 * construction and read-only, and neither argument is checked for null.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class CancelarUltimaVendaRequest
    {
        public CancelarUltimaVendaRequest(CupomFiscalEletronico.CFeCancDto cFeCanc, string usuarioAutorizouCancelamento)
        {
            CFeCanc = cFeCanc;
            UsuarioAutorizouCancelamento = usuarioAutorizouCancelamento;
        }

        public CupomFiscalEletronico.CFeCancDto CFeCanc { get; }
        public string UsuarioAutorizouCancelamento { get; }
    }
}
