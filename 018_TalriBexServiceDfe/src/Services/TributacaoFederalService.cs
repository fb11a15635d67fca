/*
 * Builds and caches, per service instance, the federal tax list from the documents in the XML
 * context. It pairs each CFe, NFe and NFCe item's product code with its tax group. The first call
 * to ObterListaDeTributacoesFederais triggers the build, and later calls return the cached list.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.M01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CfeImp = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.M01.Imposto;
using NFeImp = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01.Imposto;

namespace TalriBex.ServiceDfe.Services
{
    public class TributacaoFederalService : ITributacaoFederalService
    {
        private readonly XmlDfeContext _xmlDfeContext;
        private TributacaoFederalLista _tributacaoFederalLista;
        public TributacaoFederalService(XmlDfeContext xmlDfeContext)
        {
            _xmlDfeContext = xmlDfeContext;
        }

        public async Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais()
        {
            CriarTributacoesFederais();
            // Awaits a task that has already completed; the list was built synchronously by the
            // call above.
            var tributacoesFederais = await Task.FromResult(_tributacaoFederalLista.TributacoesFederais);
            return tributacoesFederais;
        }
        private void CriarTributacoesFederais()
        {
            if (_tributacaoFederalLista.IsNotNull()) return;

            // These pairings are deferred LINQ queries: only the document retrieval runs here. The
            // per-item projection runs whenever ProcessarTributacaoFederal enumerates them, once
            // for each enumeration.
            var cfeImpostos = _xmlDfeContext.ObterCfes().SelectMany(x => x.InfCFe.Det)
                .Select(x => new KeyValuePair<string, CfeImp>(x.Prod.cProd, x.Imposto));
            // NFe and NFCe are fetched separately through the two flags, so each kind reaches the
            // processor as its own sequence.
            var nfeImpostos = _xmlDfeContext.ObterNfes(true, false).SelectMany(x => x.InfNFe.Det)
                .Select(x => new KeyValuePair<string, NFeImp>(x.Prod.cProd, x.Imposto));
            var nfceImpostos = _xmlDfeContext.ObterNfes(false, true)
                .SelectMany(x => x.InfNFe.Det).Select(x => new KeyValuePair<string, NFeImp>(x.Prod.cProd, x.Imposto));

            // Distinct product codes over the three sources, in first-seen order with CFe codes
            // first; this query is also left unmaterialized.
            var dets = cfeImpostos.Select(i => i.Key)
                .Concat(nfeImpostos.Select(i => i.Key))
                .Concat(nfceImpostos.Select(i => i.Key))
                .GroupBy(i => i).Select(i => i.FirstOrDefault());

            _tributacaoFederalLista = new TributacaoFederalLista();
            _tributacaoFederalLista.ProcessarTributacaoFederal(dets, nfeImpostos, nfceImpostos, cfeImpostos);
        }
    }
}
