/*
 * Collects the parts of the totals group through chained setters and hands them to TotalFacade in
 * Criar. No setter is required: anything never set reaches TotalFacade as null, or as zero for the
 * decimal total.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalFacadeFactory
    {
        private ITotalICMSFacade _totalIcmsFacade;
        private ITotalISSQNFacade _totalIssqnFacade;
        private ITotalRetTribFacade _totalRetTribFacade;
        private ITotalISFacade _totalIsFacade;
        private ITotalIBSCBSFacade _totalIbscbsFacade;
        private decimal _valorTotalComIbsCbs;

        public TotalFacadeFactory SetarTotalIcms(ITotalICMSFacade totalIcmsBase)
        {
            _totalIcmsFacade = totalIcmsBase;
            return this;
        }

        public TotalFacadeFactory SetarIssqn(ITotalISSQNFacade issqnBase)
        {
            _totalIssqnFacade = issqnBase;
            return this;
        }

        public TotalFacadeFactory SetarRetTrib(ITotalRetTribFacade retTribBase)
        {
            _totalRetTribFacade = retTribBase;
            return this;
        }

        public TotalFacadeFactory SetarTotalIs(ITotalISFacade totalIsBase)
        {
            _totalIsFacade = totalIsBase;
            return this;
        }

        public TotalFacadeFactory SetarTotalIbsCbs(ITotalIBSCBSFacade totalIbscbsFacade)
        {
            _totalIbscbsFacade = totalIbscbsFacade;
            return this;
        }

        /// <summary>
        /// This value becomes vNFTot unchanged, and nothing here sums it or checks it against the
        /// other totals.
        /// </summary>
        public TotalFacadeFactory SetarValorTotalComIbsCbs(decimal valorTotalComIbsCbs)
        {
            _valorTotalComIbsCbs = valorTotalComIbsCbs;
            return this;
        }

        /// <summary>
        /// Each call builds a new TotalFacade from the current values, so calling Criar again after
        /// changing a setter gives a separate result without altering the first.
        /// </summary>
        public ITotalFacade Criar()
        {
            return new TotalFacade(_totalIcmsFacade, _totalIssqnFacade, _totalRetTribFacade, _totalIsFacade, _totalIbscbsFacade, _valorTotalComIbsCbs);
        }
    }
}
