/*
 * Cancel request wrapping a CFeCancDto: Sat turns it into XML and also sends its ChaveAcesso
 * alongside the session number.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    using CFeCancDto = CupomFiscalEletronico.CFeCancDto;

    public class SatCancelarUltimaVenda : SatNumeroSessao, ISatCancelarUltimaVenda
    {
        public SatCancelarUltimaVenda(CFeCancDto cFeCanc)
        {
            CFeCanc = cFeCanc;
        }

        public CFeCancDto CFeCanc { get; }
    }
}
