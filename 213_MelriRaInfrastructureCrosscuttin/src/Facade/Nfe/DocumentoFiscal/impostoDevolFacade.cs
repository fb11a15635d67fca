/*
 * Builds an ImpostoDevol from a return percentage and the IPI group of an IIPIDevolFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UA;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ImpostoDevolFacade : IImpostoDevolFacade
    {
        private readonly ImpostoDevol _impostoDevol;

        public ImpostoDevolFacade(decimal percentualDevolucao, IIPIDevolFacade ipiDevolFacade)
        {
            // Unlike ImpostoBaseFacade, this calls Obter without a null-conditional. A null
            // ipiDevolFacade therefore throws during construction.
            _impostoDevol = new ImpostoDevol
            {
                pDevol = percentualDevolucao,
                IPI = ipiDevolFacade.Obter<IPIDevol>()
            };
        }

        /// <summary>
        /// Uses "as", so an incompatible type argument yields null.
        /// </summary>
        public TImpostoDevol Obter<TImpostoDevol>() where TImpostoDevol : class
        {
            return _impostoDevol as TImpostoDevol;
        }
    }
}
