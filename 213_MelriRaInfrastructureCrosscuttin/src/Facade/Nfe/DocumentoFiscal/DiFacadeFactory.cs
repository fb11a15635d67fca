/*
 * Fluent builder that stores the sequence of DI item facades and wraps it in a DiFacade.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DiFacadeFactory
    {
        private IEnumerable<IDiItemFacade> _listaDi;

        public DiFacadeFactory AdicionarListaDi(IEnumerable<IDiItemFacade> listaDi)
        {
            _listaDi = listaDi;
            return this;
        }

        public IDiFacade Criar()
        {
            // AdicionarListaDi must run first: if _listaDi is null, the DiFacade constructor
            // throws. The sequence is enumerated only at this point.
            return new DiFacade(_listaDi);
        }
    }
}
