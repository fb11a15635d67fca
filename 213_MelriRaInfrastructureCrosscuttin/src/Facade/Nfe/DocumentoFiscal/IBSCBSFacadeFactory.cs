/*
 * Fluent builder for IBSCBSFacade: ten Setar methods each store one argument unchanged and return
 * this, and Criar passes all ten fields, in constructor order, to a new IBSCBSFacade. Setters may
 * be called in any order or skipped; a skipped code stays 0, the flag false and a skipped
 * sub-group facade null, which the facade turns into an absent sub-group.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IBSCBSFacadeFactory
    {
        private int _codigoSituacaoTributaria;

        private int _codigoClassificacaoTributaria;

        /// <summary>
        /// Stays false when SetarIndicadorDeDoacao is never called.
        /// </summary>
        private bool _indicadorDeDoacao;

        /// <summary>
        /// This and the six facade fields below are optional; each null one leaves its IBSCBS
        /// sub-group null.
        /// </summary>
        private IgIBSCBSFacade _igIBSCBSFacade;

        private IgIBSCBSMonoFacade _igIBSCBSMonoFacade;

        private IgTransfCredFacade _igTransfCredFacade;

        private IgAjusteCompetFacade _igAjusteCompetFacade;

        private IgEstornoCredFacade _igEstornoCredFacade;

        private IgCredPresOperFacade _igCredPresOperFacade;

        private IgCredPresIBSZFMFacade _igCredPresIBSZFMFacade;

        /// <summary>
        /// Returns this so the call can be chained; every setter below follows the same pattern.
        /// </summary>
        public IBSCBSFacadeFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {

            _codigoSituacaoTributaria = codigoSituacaoTributaria;

            return this;

        }

        public IBSCBSFacadeFactory SetarCodigoClassificacaoTributaria(int codigoClassificacaoTributaria)
        {

            _codigoClassificacaoTributaria = codigoClassificacaoTributaria;

            return this;

        }

        public IBSCBSFacadeFactory SetarIndicadorDeDoacao(bool indicadorDeDoacao)
        {

            _indicadorDeDoacao = indicadorDeDoacao;

            return this;

        }

        public IBSCBSFacadeFactory SetarIgIBSCBSFacade(IgIBSCBSFacade igIBSCBSFacade)
        {

            _igIBSCBSFacade = igIBSCBSFacade;

            return this;

        }

        public IBSCBSFacadeFactory SetarIgIBSCBSMonoFacade(IgIBSCBSMonoFacade igIBSCBSMonoFacade)
        {

            _igIBSCBSMonoFacade = igIBSCBSMonoFacade;

            return this;

        }

        public IBSCBSFacadeFactory SetarIgTransfCredFacade(IgTransfCredFacade igTransfCredFacade)
        {

            _igTransfCredFacade = igTransfCredFacade;

            return this;

        }

        public IBSCBSFacadeFactory SetarIgAjusteCompetFacade(IgAjusteCompetFacade igAjusteCompetFacade)
        {

            _igAjusteCompetFacade = igAjusteCompetFacade;

            return this;

        }

        public IBSCBSFacadeFactory SetarIgEstornoCredFacade(IgEstornoCredFacade igEstornoCredFacade)
        {

            _igEstornoCredFacade = igEstornoCredFacade;

            return this;

        }

        public IBSCBSFacadeFactory SetarIgCredPresOperFacade(IgCredPresOperFacade igCredPresOperFacade)
        {

            _igCredPresOperFacade = igCredPresOperFacade;

            return this;

        }

        public IBSCBSFacadeFactory SetarIgCredPresIBSZFMFacade(IgCredPresIBSZFMFacade igCredPresIBSZFMFacade)
        {

            _igCredPresIBSZFMFacade = igCredPresIBSZFMFacade;

            return this;

        }

        /// <summary>
        /// Each call builds a new IBSCBSFacade, which calls Obter on the stored sub-facades at that
        /// moment, so later setter calls affect only facades created afterwards.
        /// </summary>
        public IIBSCBSFacade Criar()
        {

            // Argument order must match the IBSCBSFacade constructor; the parameters after the
            // flag are all distinct interface types, so only the two int codes could be swapped
            // without a compile error.
            return new IBSCBSFacade(_codigoSituacaoTributaria, _codigoClassificacaoTributaria, _indicadorDeDoacao, _igIBSCBSFacade, _igIBSCBSMonoFacade, _igTransfCredFacade, _igAjusteCompetFacade, _igEstornoCredFacade, _igCredPresOperFacade, _igCredPresIBSZFMFacade);

        }

    }
}
