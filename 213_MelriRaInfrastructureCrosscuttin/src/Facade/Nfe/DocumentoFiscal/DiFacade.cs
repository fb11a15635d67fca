/*
 * Turns a sequence of import-declaration item facades into a list of DI, which Obter exposes.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DiFacade : IDiFacade
    {
        private readonly List<DI> _listaDI;

        public DiFacade(IEnumerable<IDiItemFacade> listaDi)
        {
            _listaDI = new List<DI>();
            // listaDi itself must not be null, because foreach over null throws. A null element is
            // allowed and adds a null entry to the list.
            foreach (var d in listaDi)
            {
                _listaDI.Add(d?.Obter<DI>());
            }
        }

        #region Implementation of IDocumentoFiscalCoreFacade

        /// <summary>
        /// Uses an as-cast, so it returns null unless List&lt;DI&gt; can be cast to the requested
        /// type.
        /// </summary>
        public TDI Obter<TDI>() where TDI : class
        {
            return _listaDI as TDI;
        }

        #endregion
    }
}
