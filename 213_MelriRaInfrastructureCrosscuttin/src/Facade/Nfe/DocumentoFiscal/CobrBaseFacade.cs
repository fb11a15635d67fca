/*
 * Combines the Fat and the List<Dup> held by two optional facades into one Cobr object. Either
 * facade may be null. If both are null, or both return null from Obter, no Cobr is built and Obter
 * on this facade returns null.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class CobrBaseFacade : ICobrFacade
    {
        private readonly Cobr _cobr;
        public CobrBaseFacade(IFatFacade fatFacade, IDupFacade dupFacade)
        {
            var listaDup = dupFacade != null ? ((IDocumentoFiscalCoreFacade) dupFacade).Obter<List<Dup>>() : null;
            var fat = fatFacade != null ? ((IDocumentoFiscalCoreFacade) fatFacade).Obter<Fat>() : null;
            if (listaDup == null && fat == null)
                return;

            // When only one part is present, the other Cobr property stays null.
            _cobr = new Cobr
            {
                dup = listaDup,
                fat = fat
            };
        }

        public TCobr Obter<TCobr>() where TCobr : class
        {
            return _cobr as TCobr;
        }
    }
}
