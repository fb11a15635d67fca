/*
 * Chained builder for ImpostoDevolFacade. The percentage defaults to 0m.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ImpostoDevolFacadeFactory
    {
        private decimal _percentualDevolucao;
        private IIPIDevolFacade _ipiDevolFacade;

        public ImpostoDevolFacadeFactory SetarPercentualDevolucao(decimal percentualDevolucao)
        {
            _percentualDevolucao = percentualDevolucao;
            return this;
        }

        /// <summary>
        /// Must be called before Criar: leaving the facade null makes ImpostoDevolFacade's
        /// constructor throw.
        /// </summary>
        public ImpostoDevolFacadeFactory SetarIpiDevolFacade(IIPIDevolFacade ipiDevolFacade)
        {
            _ipiDevolFacade = ipiDevolFacade;
            return this;
        }

        /// <summary>
        /// Creates a new ImpostoDevolFacade on each call from the current values.
        /// </summary>
        public IImpostoDevolFacade Criar()
        {
            return new ImpostoDevolFacade(_percentualDevolucao, _ipiDevolFacade);
        }
    }
}
