/*
 * Builds one IBS/CBS totals group when the object is constructed and hands it out through Obter.
 * The group holds a base value and four nested groups, each read from another facade's Obter.
 * Nothing is recalculated after construction, so later changes to the inputs have no effect unless
 * a new instance is made.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalIBSCBSFacade : ITotalIBSCBSFacade
    {
        /// <summary>
        /// Assigned once in the constructor; it is the only state this facade has.
        /// </summary>
        private readonly IBSCBSTot _ibscbsTot;

        public TotalIBSCBSFacade(decimal valorBaseCalculoIBSCBS, ITotalgIBSFacade totalgIbsFacade, ITotalgCBSFacade totalgCbsFacade, ITotalgMonoFacade totalgMonoFacade, ITotalgEstornoCredFacade totalgEstornoCredFacade)
        {
            // Each nested group is read with ?., so a null facade leaves that group null. A
            // non-null facade supplies the very object it holds, not a copy, so two totals built
            // from the same sub-facade share one nested group.
            _ibscbsTot = new IBSCBSTot
            {
                vBCIBSCBS = valorBaseCalculoIBSCBS,
                gIBS = totalgIbsFacade?.Obter<gIBSTot>(),
                gCBS = totalgCbsFacade?.Obter<gCBSTot>(),
                gMono = totalgMonoFacade?.Obter<gMono>(),
                gEstornoCred = totalgEstornoCredFacade?.Obter<gEstornoCredTot>()
            };
        }

        /// <summary>
        /// Casts with as, so asking for a type the stored group does not match returns null instead
        /// of throwing.
        /// </summary>
        public TIBSCBSTot Obter<TIBSCBSTot>() where TIBSCBSTot : class
        {
            return _ibscbsTot as TIBSCBSTot;
        }
    }
}
