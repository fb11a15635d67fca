/*
 * Fluent builder that holds a sequence of adi items and passes it to a new AdiFacade on Criar.
 * Calling Criar before AdicionarListaAdi passes null, and the AdiFacade constructor then throws at
 * its foreach.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AdiFacadeFactory
    {
        private IEnumerable<IAdiItemFacade> _listaAdi;

        public AdiFacadeFactory AdicionarListaAdi(IEnumerable<IAdiItemFacade> listaAdi)
        {
            _listaAdi = listaAdi;
            return this;
        }

        public IAdiFacade Criar()
        {
            return new AdiFacade(_listaAdi);
        }
    }
}
