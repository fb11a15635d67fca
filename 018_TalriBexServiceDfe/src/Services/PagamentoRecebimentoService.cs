/*
 * Builds the payment and receipt entries from the documents in XmlDfeContext: purchase notes, the
 * two NFe selections, NFCe and CFe. Those documents are combined with the given file entries and
 * people. The overload with arguments reads the context, builds a fresh PagamentoRecebimentoLista
 * and keeps it in a field. The parameterless overload only returns that stored list, so the other
 * overload must run first on the same instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.A01;

namespace TalriBex.ServiceDfe.Services
{
    public class PagamentoRecebimentoService : IPagamentoRecebimentoService
    {
        private readonly XmlDfeContext _xmlDfeContext;
        /// <summary>
        /// Assigned only by the overload with arguments. Each such call replaces it, discarding the
        /// previous result.
        /// </summary>
        private PagamentoRecebimentoLista _pagarReceberLista;

        public PagamentoRecebimentoService(XmlDfeContext xmlDfeContext)
        {
            _xmlDfeContext = xmlDfeContext;
        }

        public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos()
        {
            // Returns the entries from the latest build without reading the context again.
            return await Task.FromResult((IList<PagarReceber>)_pagarReceberLista.PagamentosRecebimentos);
        }

        public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(IEnumerable<PagarReceberArquivo> pagamentosRecebimentosArquivo, IEnumerable<Objects.Pessoas.Pessoa> pessoas)
        {
            // Only the InfNFe or InfCFe groups are passed on. Each selection is materialized with
            // ToList before processing starts.
            var notasCompra = _xmlDfeContext.ObterNotasDeCompra().Select(n => n.InfNFe).ToList();
            var notasPagas = _xmlDfeContext.ObterNfes(true, false).Select(n => n.InfNFe).ToList();
            var notasNaoPagas = _xmlDfeContext.ObterNfes(false, true).Select(n => n.InfNFe).ToList();
            var notasConsumidor = _xmlDfeContext.ObterNfces().Select(n => n.InfNFe).ToList();
            var cupons = _xmlDfeContext.ObterCfes().Select(c => c.InfCFe).ToList();

            // A new list on every call keeps entries from separate calls from accumulating.
            _pagarReceberLista = new PagamentoRecebimentoLista();
            _pagarReceberLista.ProcessarPagamentoRecebimento(notasCompra, notasPagas, notasNaoPagas, notasConsumidor, cupons, pessoas, pagamentosRecebimentosArquivo);

            return await Task.FromResult((IList<PagarReceber>)_pagarReceberLista.PagamentosRecebimentos);
        }
    }
}
