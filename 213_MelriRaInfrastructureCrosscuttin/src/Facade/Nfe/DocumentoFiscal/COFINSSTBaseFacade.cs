/*
 * Wraps a COFINSST group built once in the constructor from three decimals (base, rate and amount)
 * and returns it through the generic Obter accessor. The values are copied as given, with no
 * calculation.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.T01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class COFINSSTBaseFacade : ICOFINSSTFacade
    {
        private readonly COFINSST _cOFINSST;

        public COFINSSTBaseFacade(decimal valorBaseCalculoST, decimal percentualST, decimal valorST)
        {
            _cOFINSST = new COFINSST
                        {
                            vBC = valorBaseCalculoST,
                            pCOFINS = percentualST,
                            vCOFINS = valorST
                        };
        }

        #region Implementation of IDocumentoFiscalCoreFacade

        /// <summary>
        /// Uses an as-cast, so asking for any type that COFINSST cannot be cast to returns null
        /// instead of throwing.
        /// </summary>
        public TCOFINSST Obter<TCOFINSST>() where TCOFINSST : class
        {
            return _cOFINSST as TCOFINSST;
        }

        #endregion
    }
}
