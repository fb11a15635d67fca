/*
 * Chained builder that stores the freight mode and three optional sub-facades, then passes them to
 * a new TranspBaseFacade in Criar.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TranspFacadeFactory
    {
        /// <summary>
        /// Stays 0 when SetarModalidadeFrete is never called; no range check is made.
        /// </summary>
        private int _modalidadeFrete;
        private ITransportaFacade _transportaFacade;
        private IVeicTranspFacade _veicTranspFacade;
        private IVolFacade _volFacade;

        public TranspFacadeFactory SetarModalidadeFrete(int modalidadeFrete)
        {
            _modalidadeFrete = modalidadeFrete;
            return this;
        }

        public TranspFacadeFactory SetarTransportaFacade(ITransportaFacade transportaFacade)
        {
            _transportaFacade = transportaFacade;
            return this;
        }

        public TranspFacadeFactory SetarVeicTransp(IVeicTranspFacade veicTranspFacade)
        {
            _veicTranspFacade = veicTranspFacade;
            return this;
        }

        public TranspFacadeFactory SetarVol(IVolFacade volFacade)
        {
            _volFacade = volFacade;
            return this;
        }

        /// <summary>
        /// Sub-facades never set reach the constructor as null and become null sub-groups there;
        /// those that were set are read through their Obter during this call.
        /// </summary>
        public ITranspFacade Criar()
        {
            return new TranspBaseFacade(_modalidadeFrete, _transportaFacade, _veicTranspFacade, _volFacade);
        }
    }
}
