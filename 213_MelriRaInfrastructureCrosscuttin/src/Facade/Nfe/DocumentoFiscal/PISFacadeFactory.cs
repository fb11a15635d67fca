/*
 * Fluent builder that collects the four optional PIS sub-group facades. Each Setar call stores a
 * reference and returns this, and Criar passes all four to a new PISBaseFacade, with any that were
 * never set passed as null.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISFacadeFactory
    {
        private IPISAliqFacade _pisAliq;
        private IPISQtdeFacade _pisQtde;
        private IPISNTFacade _pisNt;
        private IPISOutrFacade _pisOutr;

        public PISFacadeFactory SetarPisAliq(IPISAliqFacade pisAliq)
        {
            _pisAliq = pisAliq;
            return this;
        }

        public PISFacadeFactory SetarPisQtde(IPISQtdeFacade pisQtde)
        {
            _pisQtde = pisQtde;
            return this;
        }

        public PISFacadeFactory SetarPisNT(IPISNTFacade pisNT)
        {
            _pisNt = pisNT;
            return this;
        }

        public PISFacadeFactory SetarPisOutr(IPISOutrFacade pisOutr)
        {
            _pisOutr = pisOutr;
            return this;
        }

        /// <summary>
        /// Each call builds a fresh PISBaseFacade from the references held at that moment. The
        /// factory can therefore be reused after one setter is changed, and the earlier result is
        /// not affected.
        /// </summary>
        public IPISFacade Criar()
        {
            return new PISBaseFacade(_pisAliq, _pisQtde, _pisNt, _pisOutr);
        }
    }
}
