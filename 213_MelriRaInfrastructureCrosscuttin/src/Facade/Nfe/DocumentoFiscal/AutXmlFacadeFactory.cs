/*
 * Fluent builder that holds a sequence of AutXml items and hands it to a new AutXmlFacade on
 * Criar. Unlike the adi builder, an unset sequence is accepted and yields a facade whose Obter
 * returns null.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AutXmlFacadeFactory
    {
        private IEnumerable<IAutXmlItemFacade> _itensAutXml;

        public AutXmlFacadeFactory AdicionarListaAutXml(IEnumerable<IAutXmlItemFacade> itensAutXml)
        {
            _itensAutXml = itensAutXml;
            return this;
        }

        public IAutXmlFacade Criar()
        {
            return new AutXmlFacade(_itensAutXml);
        }
    }
}
