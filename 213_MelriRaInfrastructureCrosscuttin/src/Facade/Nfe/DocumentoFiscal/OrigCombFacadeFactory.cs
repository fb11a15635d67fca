/*
 * Fluent builder holding one origComb sequence, which Criar passes to a new OrigCombBaseFacade;
 * the sequence is enumerated only there, when Criar runs.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using origComb = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01.origComb;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class OrigCombFacadeFactory
    {
        private IEnumerable<origComb> _pOrig;

        public OrigCombFacadeFactory SetarPOrig(IEnumerable<origComb> pOrig)
        {

            _pOrig = pOrig;

            return this;

        }

        /// <summary>
        /// If SetarPOrig was never called, _pOrig is null and the facade constructor's foreach
        /// throws.
        /// </summary>
        public IOrigCombFacade Criar()
        {

            return new OrigCombBaseFacade(_pOrig);

        }
    }
}
