/*
 * Builds an item's detExport group, which always carries the drawback number. Only when an access
 * key is supplied does it also hold a nested exportInd with the key, registration number and
 * quantity. The result is exposed through Obter.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DetExportFacede : IDetExportFacede
    {
        private readonly detExport _detExport;

        public DetExportFacede(int numeroDrawback, int numeroRegistroExportacao, decimal quantidadeExportada, string chaveAcessoNfeExportacao)
        {
            _detExport = new detExport()
                         {
                             nDraw = numeroDrawback,
                             exportInd = string.IsNullOrEmpty(chaveAcessoNfeExportacao) ? null : new exportInd()
                                                                                                 {
                                                                                                     chNFe = chaveAcessoNfeExportacao.ExtrairChaveDfe(),
                                                                                                     nRE = numeroRegistroExportacao,
                                                                                                     qExport = quantidadeExportada
                                                                                                 }
                         };
        }

        #region Implementation of IDocumentoFiscalCoreFacade

        /// <summary>
        /// Uses an as-cast, so it returns null for any type that detExport cannot be cast to.
        /// </summary>
        public TDetExport Obter<TDetExport>() where TDetExport : class
        {
            return _detExport as TDetExport;
        }

        #endregion
    }
}
