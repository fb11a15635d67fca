/*
 * Collects the adi objects of a sequence of IAdiItemFacade items into one list, which Obter
 * returns by reference when the caller asks for List<adi>. Each item is cast to
 * IDocumentoFiscalCoreFacade and asked for its adi, in the order the sequence yields them.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AdiFacade : IAdiFacade
    {
        private readonly List<NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01.adi> _listaAdi;

        public AdiFacade(IEnumerable<IAdiItemFacade> listaAdi)
        {
            _listaAdi = new List<NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01.adi>();

            foreach (var adi in listaAdi)
            {
                // The explicit cast throws InvalidCastException for an item that doesn't implement
                // IDocumentoFiscalCoreFacade. A null listaAdi throws at the foreach above.
                _listaAdi.Add(((IDocumentoFiscalCoreFacade)adi).Obter<NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01.adi>());
            }
        }

        public TAdi Obter<TAdi>() where TAdi : class
        {
            return _listaAdi as TAdi;
        }
    }
}
