/*
 * Holds an ICMSSN102 group that carries only the origin and the CSOSN code, both set once in the
 * constructor. Obter returns that object cast to the requested type, or null when the cast does
 * not apply.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN102BaseFacade : IICMSSN102Facade
    {
        private readonly DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN102 _iCMSSN102;

        public ICMSSN102BaseFacade(int origem,
                                   int codigoCSOSNCST)
        {
            _iCMSSN102 = new DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN102 { orig = origem, CSOSN = codigoCSOSNCST };
        }

        public TICMSSN102 Obter<TICMSSN102>() where TICMSSN102 : class => _iCMSSN102 as TICMSSN102;
    }
}
