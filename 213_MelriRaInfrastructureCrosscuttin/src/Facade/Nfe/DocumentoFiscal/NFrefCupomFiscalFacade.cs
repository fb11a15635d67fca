/*
 * Holds a cupom fiscal reference as a refECF built from modelo, COO number and ECF number.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class NFrefCupomFiscalFacade : INFrefItemFacade
    {
        private readonly refECF _cupomFiscal;

        public NFrefCupomFiscalFacade(string modelo, int numeroCoo, int numeroEcf)
        {
            _cupomFiscal = new refECF
            {
                mod = modelo,
                nCOO = numeroCoo,
                nECF = numeroEcf
            };
        }

        public TNFref Obter<TNFref>() where TNFref : class
        {
            // Each call wraps the same refECF in a new NFref, so callers share the inner object; a
            // TNFref that NFref does not convert to gives null.
            return new NFref { refECF = _cupomFiscal } as TNFref;
        }
    }
}
