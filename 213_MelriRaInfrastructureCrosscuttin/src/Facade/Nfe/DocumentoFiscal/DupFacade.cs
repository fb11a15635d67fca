/*
 * Collects the Dup objects of several item facades into one list, in the order the sequence yields
 * them. Obter returns that list cast with `as` to the requested type.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DupFacade : IDupFacade
    {
        private readonly List<Dup> _duplicatas;

        public DupFacade(IEnumerable<IDupItemFacade> duplicatas)
        {
            _duplicatas = new List<Dup>();

            // A null sequence throws here. An item whose Obter returns null adds a null entry to
            // the list.
            foreach (var d in duplicatas)
            {
                _duplicatas.Add(d.Obter<Dup>());
            }
        }

        public TDup Obter<TDup>() where TDup : class
        {
            return _duplicatas as TDup;
        }
    }
}
