/*
 * Converts a sequence of volume facades into a List<Vol>, built once in the constructor, and
 * exposes that list through Obter.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class VolFacade : IVolFacade
    {
        private readonly List<Vol> _volumes;

        public VolFacade(IEnumerable<IVolItemFacade> volumes)
        {
            _volumes = new List<Vol>();

            // Order is kept; an empty sequence gives an empty list, and a null sequence throws
            // NullReferenceException in this foreach.
            foreach (var item in volumes)
                _volumes.Add(item.Obter<Vol>());
        }

        public TVol Obter<TVol>() where TVol : class
        {
            return _volumes as TVol;
        }
    }
}
