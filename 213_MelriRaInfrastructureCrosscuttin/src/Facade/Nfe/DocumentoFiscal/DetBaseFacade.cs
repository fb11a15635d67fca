/*
 * Holds the list of item groups it receives and returns it through Obter. The list is stored by
 * reference, so later changes made to it by the caller show up in what Obter returns.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DetBaseFacade : IDetFacade
    {
        private readonly List<Det> _listaDet;

        public DetBaseFacade(List<Det> lista)
        {
            _listaDet = lista;
        }

        #region Implementation of IDocumentoFiscalCoreFacade

        public TDet Obter<TDet>() where TDet : class
        {
            // Ask for List<Det> or a type it can be cast to; any other type gives null.
            return _listaDet as TDet;
        }

        #endregion
    }
}
