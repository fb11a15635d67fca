/*
 * Fluent builder for TotalgIBSFacade. It collects the UF and municipal sub-facades plus three IBS
 * totals through chained setters. Criar hands everything to the facade constructor, which reads
 * each sub-facade's group at that moment.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgIbsFacadeFactory
    {
        /// <summary>
        /// Facade fields stay null if not set, which leaves the matching nested group null in the
        /// result.
        /// </summary>
        private ITotalgIBSUFFacade _totalgIbsUfFacade;
        private ITotalgIBSMunFacade _totalgIbsMunFacade;
        /// <summary>
        /// The decimal fields stay 0 if not set. The builder does not add up the UF and municipal
        /// values into _totalIbs.
        /// </summary>
        private decimal _totalIbs;
        private decimal _totalCreditoPresumido;
        private decimal _totalCreditoPresumidoCondicaoSuspensiva;

        public TotalgIbsFacadeFactory SetarTotalgIbsUfFacade(ITotalgIBSUFFacade totalgIbsUfFacade)
        {
            _totalgIbsUfFacade = totalgIbsUfFacade;
            return this;
        }

        public TotalgIbsFacadeFactory SetarTotalgIbsMunFacade(ITotalgIBSMunFacade totalgIbsMunFacade)
        {
            _totalgIbsMunFacade = totalgIbsMunFacade;
            return this;
        }

        public TotalgIbsFacadeFactory SetarTotalIbs(decimal totalIbs)
        {
            _totalIbs = totalIbs;
            return this;
        }

        public TotalgIbsFacadeFactory SetarTotalCreditoPresumido(decimal totalCreditoPresumido)
        {
            _totalCreditoPresumido = totalCreditoPresumido;
            return this;
        }

        public TotalgIbsFacadeFactory SetarTotalCreditoPresumidoCondicaoSuspensiva(decimal totalCreditoPresumidoCondicaoSuspensiva)
        {
            _totalCreditoPresumidoCondicaoSuspensiva = totalCreditoPresumidoCondicaoSuspensiva;
            return this;
        }

        /// <summary>
        /// Every call creates a new facade, but a nested group taken from the same sub-facade is
        /// the same object in each result.
        /// </summary>
        public ITotalgIBSFacade Criar()
        {
            return new TotalgIBSFacade(
                _totalgIbsUfFacade, 
                _totalgIbsMunFacade, 
                _totalIbs, 
                _totalCreditoPresumido, 
                _totalCreditoPresumidoCondicaoSuspensiva);
        }
    }
}
