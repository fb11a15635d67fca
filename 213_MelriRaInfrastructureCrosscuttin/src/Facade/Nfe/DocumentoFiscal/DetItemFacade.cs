/*
 * Assembles one item group Det once in the constructor and exposes it through Obter. It draws on
 * the product, tax, return-tax and referenced-document facades, plus the item number, value and
 * free text.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UA;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.VC;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DetItemFacade : IDetItemFacade
    {
        private readonly Det _detItem;

        /// <summary>
        /// prodBaseFacade and impostoBaseFacade are called without a null-conditional, so both are
        /// required, and a null for either throws NullReferenceException. impostoDevolFacade and
        /// dfeReferenciado are optional and leave their properties null when absent.
        /// </summary>
        public DetItemFacade(int item, IProdFacade prodBaseFacade, IImpostoFacade impostoBaseFacade, string informacaoAdicional, IImpostoDevolFacade impostoDevolFacade, decimal valorItem, IDfeReferenciadoFacade dfeReferenciado)
        {
            _detItem = new Det
                       {
                           nItem = item,
                           Prod = prodBaseFacade.Obter<Prod>(),
                           Imposto = impostoBaseFacade.Obter<Imposto>(),
                           infAdProd = informacaoAdicional
                               .RemoverCaracteresEspeciaisParaNfe()
                               .RemoverAcentos()
                               .Trim()
                               .CopiarTexto(499)
                               .IsEmptyUseNull(),
                           ImpostoDevol = impostoDevolFacade?.Obter<ImpostoDevol>(),
                           vItem = valorItem,
                           DfeReferenciado = dfeReferenciado?.Obter<DfeReferenciado>()
                       };
        }

        #region Implementation of IDocumentoFiscalCoreFacade

        public TDet Obter<TDet>() where TDet : class
        {
            return _detItem as TDet;
        }

        #endregion
    }
}
