/*
 * Stores the reference item facades given to SetarDocumentosReferenciados and passes them to a new
 * NFrefFacade in Criar, where the sequence is first enumerated; calling Criar without setting them
 * passes null.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class NFrefFacadeFactory
    {
        private IEnumerable<INFrefItemFacade> _documentosReferenciados;

        public NFrefFacadeFactory SetarDocumentosReferenciados(IEnumerable<INFrefItemFacade> documentosReferenciados)
        {
            _documentosReferenciados = documentosReferenciados;
            return this;
        }

        public INFrefFacade Criar()
        {
            return new NFrefFacade(_documentosReferenciados);
        }
    }
}
