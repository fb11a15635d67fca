/*
 * Fluent builder that collects a base value and four nested facades through chained Setar calls,
 * then passes them to a new TotalIBSCBSFacade in Criar. The setters can be called in any order,
 * and calling one again overwrites the earlier value.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalIbsCbsFacadeFactory
    {
        /// <summary>
        /// Stays 0 when SetarValorBaseCalculoIbsCbs is never called, and Criar passes that 0 on
        /// without complaint.
        /// </summary>
        private decimal _valorBaseCalculoIbsCbs;
        /// <summary>
        /// This field and the three facade fields below it stay null when their setter is skipped.
        /// The built total then carries null for the matching nested group.
        /// </summary>
        private ITotalgIBSFacade _totalgIbsFacade;
        private ITotalgCBSFacade _totalgCbsFacade;
        private ITotalgMonoFacade _totalgMonoFacade;
        private ITotalgEstornoCredFacade _totalgEstornoCredFacade;

        public TotalIbsCbsFacadeFactory SetarValorBaseCalculoIbsCbs(decimal valorBaseCalculoIbsCbs)
        {
            _valorBaseCalculoIbsCbs = valorBaseCalculoIbsCbs;
            return this;
        }

        public TotalIbsCbsFacadeFactory SetarTotalgIbsFacade(ITotalgIBSFacade totalgIbsFacade)
        {
            _totalgIbsFacade = totalgIbsFacade;
            return this;
        }

        public TotalIbsCbsFacadeFactory SetarTotalgCbsFacade(ITotalgCBSFacade totalgCbsFacade)
        {
            _totalgCbsFacade = totalgCbsFacade;
            return this;
        }

        public TotalIbsCbsFacadeFactory SetarTotalgMonoFacade(ITotalgMonoFacade totalgMonoFacade)
        {
            _totalgMonoFacade = totalgMonoFacade;
            return this;
        }

        public TotalIbsCbsFacadeFactory SetarTotalgEstornoCredFacade(ITotalgEstornoCredFacade totalgEstornoCredFacade)
        {
            _totalgEstornoCredFacade = totalgEstornoCredFacade;
            return this;
        }

        /// <summary>
        /// Each call builds a new facade from the current fields, and the fields are not cleared
        /// afterwards. A second call therefore reuses every earlier setting, and any nested groups
        /// taken from the same sub-facades end up as shared objects across both results.
        /// </summary>
        public ITotalIBSCBSFacade Criar()
        {
            return new TotalIBSCBSFacade(_valorBaseCalculoIbsCbs, 
                _totalgIbsFacade,
                _totalgCbsFacade, 
                _totalgMonoFacade,
                _totalgEstornoCredFacade);
        }
    }
}
