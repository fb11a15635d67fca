/*
 * Collects the people named in the XML documents and hands them to PessoaLista for processing:
 * issuers of purchase notes, recipients of NFe and NFCe, and NFe carriers. The list is built
 * lazily on the first request and cached in a field. Later calls return the same result without
 * reading XmlDfeContext again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using TalriBex.Framework.Helpers;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;

namespace TalriBex.ServiceDfe.Services
{
    public class PessoaService : IPessoaService
    {
        private readonly XmlDfeContext _xmlDfeContext;
        private PessoaLista _pessoaLista;
        
        public PessoaService(XmlDfeContext xmlDfeContext)
        {
            _xmlDfeContext = xmlDfeContext;
        }

        public async Task<IEnumerable<Pessoa>> ObterListaDePessoas()
        {
            CarregarPessoas();
            return await Task.FromResult((IList<Pessoa>)_pessoaLista.Pessoas);
        }

        private void CarregarPessoas()
        {
            // Once loaded, the cache is never rebuilt for this instance, even if the context's
            // documents change.
            if (_pessoaLista.IsNotNull())
            {
                return;
            }

            _pessoaLista = new PessoaLista();

            var listEmit = _xmlDfeContext.ObterNotasDeCompra().Select(n => n.InfNFe.Emit).ToList();
            // Notes without a dest group, or whose recipient has an empty xNome, are dropped, so
            // they add nobody.
            var listDest = _xmlDfeContext.ObterNfes(true, true).Concat(_xmlDfeContext.ObterNfces()).Where(n => n.InfNFe.Dest.IsNotNull() && n.InfNFe.Dest.xNome.IsNotNullOrEmpty()).Select(n => n.InfNFe.Dest).ToList();
            // Only NFe whose Transp carries a transporta group contribute a carrier.
            var listTransportadora = _xmlDfeContext.ObterNfes(true, true).Where(n => n.InfNFe.Transp.transporta.IsNotNull()).Select(n => n.InfNFe.Transp.transporta).ToList();
            
            _pessoaLista.ProcessarPessoas(listEmit, listDest, listTransportadora);
        }
    }
}
