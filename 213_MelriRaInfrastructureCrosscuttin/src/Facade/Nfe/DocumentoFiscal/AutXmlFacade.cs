/*
 * Gathers the AutXml objects of a sequence of IAutXmlItemFacade items into one list, which Obter
 * returns by reference when asked for List<AutXml>. A null sequence leaves the list itself null,
 * so Obter then returns null rather than an empty list.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G50;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AutXmlFacade : IAutXmlFacade
    {
        private readonly List<AutXml> _listaAutXml;
        public AutXmlFacade(IEnumerable<IAutXmlItemFacade> listaAutXml)
        {
            if (listaAutXml == null)
                return;

            _listaAutXml = new List<AutXml>();

            foreach (var autXml in listaAutXml)
            {
                // An item whose Obter gives null for AutXml adds a null entry, because the list is
                // not filtered.
                _listaAutXml.Add(((IDocumentoFiscalCoreFacade)autXml).Obter<AutXml>());
            }
        }

        public TAutXml Obter<TAutXml>() where TAutXml : class
        {
            return _listaAutXml as TAutXml;
        }
    }
}
