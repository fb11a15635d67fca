/*
 * Turns a sequence of reference item facades into a list of NFref by asking each item for its
 * NFref at construction, then exposes that list.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class NFrefFacade : INFrefFacade
    {
        private readonly List<NFref> _documentosReferenciados;

        public NFrefFacade(IEnumerable<INFrefItemFacade> documentosReferenciados)
        {
            _documentosReferenciados = new List<NFref>();
            // The sequence is enumerated here, once; a null sequence fails with
            // NullReferenceException.
            foreach (var documentoReferenciado in documentosReferenciados)
                _documentosReferenciados.Add(documentoReferenciado.Obter<NFref>());
        }

        public TNFref Obter<TNFref>() where TNFref : class
        {
            // Only a TNFref that List<NFref> converts to, such as IEnumerable<NFref>, gives the
            // list; others give null.
            return _documentosReferenciados as TNFref;
        }
    }
}
