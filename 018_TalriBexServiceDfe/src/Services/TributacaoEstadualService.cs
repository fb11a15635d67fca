/*
 * Builds, once per service instance, the state-level tax list from the documents in the XML
 * context. Each NFe, NFCe and CFe item becomes a tuple of product code, buyer classification,
 * state code, CFOP and tax group. The first call to ObterListaDeTributacoesEstaduais loads the
 * documents and runs the processing, and later calls reuse the cached TributacaoEstadualLista.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;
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
    public class TributacaoEstadualService : ITributacaoEstadualService
    {

        private readonly XmlDfeContext _xmlDfeContext;
        /// <summary>
        /// Null until the first load, after which it is returned as is, so later changes in the
        /// context are not picked up by this instance.
        /// </summary>
        private TributacaoEstadualLista _tributacaoEstadualLista;
        public TributacaoEstadualService(XmlDfeContext xmlDfeContext)
        {
            _xmlDfeContext = xmlDfeContext;
        }

        /// <summary>
        /// Completes synchronously: all loading happens before the finished task is returned.
        /// </summary>
        public Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais()
        {
            CarregarTributacoesEstaduais();
            return Task.FromResult(_tributacaoEstadualLista.TributacoesEstaduais.AsEnumerable());
        }
        private void CarregarTributacoesEstaduais()
        {
            if (_tributacaoEstadualLista.IsNotNull()) return;
            var nfes = _xmlDfeContext.ObterNfes(true, true);
            var nfces = _xmlDfeContext.ObterNfces();
            var cfes = _xmlDfeContext.ObterCfes();

            List<System.Tuple<string, TipoClassificacao, int, int, NFeImp>> nfesList = nfes.Concat(nfces)
                .SelectMany(nfe => nfe.InfNFe.Det
                    .Select(det =>
                {
                    // The document's destination UF is looked up; when that gives no entry with a
                    // positive key, the selected company's IBGE state code stands in.
                    var uf = InformacaoPadrao.Ufs[nfe.InfNFe.Dest?.enderDest?.UF].FirstOrDefault();
                    // A recipient with a non-empty IE marks the item CONTRIBUINTE; a missing
                    // recipient or an empty IE gives CONSUMIDORFINAL.
                    return new System.Tuple<string, TipoClassificacao, int, int, NFeImp>(det.Prod.cProd,
                        nfe.InfNFe.Dest?.IE.IsNotNullOrEmpty() == true ? TipoClassificacao.CONTRIBUINTE : TipoClassificacao.CONSUMIDORFINAL, 
                        uf.Key > 0 ? uf.Key : InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada,
                        det.Prod.CFOP, det.Imposto);
                }))
                .ToList();
            // CFe items are always classed CONSUMIDORFINAL and given the company's own state code.
            var cfesList = cfes.SelectMany(c => c.InfCFe.Det)
                .Select(d => new System.Tuple<string, TipoClassificacao, int, int, CfeImp>(d.Prod.cProd, TipoClassificacao.CONSUMIDORFINAL,
                    InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada, d.Prod.CFOP, d.Imposto)).ToList();

            // Distinct product codes across the three document kinds, since grouping keeps one
            // code per group: for example, codes A, B, A give A, B.
            var dets = cfes.SelectMany(c => c.InfCFe.Det).Select(d => d.Prod.cProd)
                .Concat(nfes.SelectMany(c => c.InfNFe.Det).Select(d => d.Prod.cProd))
                .Concat(nfces.SelectMany(c => c.InfNFe.Det).Select(d => d.Prod.cProd))
                .GroupBy(c => c, c => c).Select(c => c.FirstOrDefault()).ToList();

            _tributacaoEstadualLista = new TributacaoEstadualLista();
            // One state code per lookup group, taken from the key of its first entry, and passed
            // to the processor with the products and item tuples.
            List<int> ufs = InformacaoPadrao.Ufs.Select(a => a.FirstOrDefault().Key).ToList();
            _tributacaoEstadualLista.ProcessarTributacaoEstadual(dets, ufs, nfesList, cfesList);
        }
    }
}
