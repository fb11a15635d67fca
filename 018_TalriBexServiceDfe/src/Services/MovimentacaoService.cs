/*
 * Builds movements from the DF-e documents held by XmlDfeContext and returns them by id range.
 * ObterMaiorIdMovimentacaoDaBase gives callers an upper bound by counting purchase notes, NF-e,
 * NFC-e and CF-e. ObterListaDeMovimentacoes builds a MovimentacaoLista once from all document sets
 * plus the supplied people, products, supplier relations, CFOP relations and payments, then keeps
 * it in the instance. Later calls on the same instance reuse that list, so the lookup collections
 * passed then are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;

namespace TalriBex.ServiceDfe.Services
{
    public class MovimentacaoService : IMovimentacaoService
    {
        private readonly XmlDfeContext _xmlDfeContext;
        /// <summary>
        /// Null until the first ObterListaDeMovimentacoes call; after that it holds the processed
        /// list for as long as this instance lives.
        /// </summary>
        private MovimentacaoLista _movimentacaoLista;

        public MovimentacaoService(XmlDfeContext xmlDfeContext)
        {
            _xmlDfeContext = xmlDfeContext;
        }

        public async Task<int> ObterMaiorIdMovimentacaoDaBase()
        {
            // The result is a sum of document counts, not a maximum read from stored ids: 2
            // purchase notes, 5 NF-e, 3 NFC-e and 1 CF-e give 11.
            var quantidadeNotasCompra = _xmlDfeContext.ObterNotasDeCompra().Count();
            var quantidadeNfes = _xmlDfeContext.ObterNfes(true, true).Count();
            var quantidadeNfces = _xmlDfeContext.ObterNfces().Count();
            var quantidadeCfes = _xmlDfeContext.ObterCfes().Count();

            return await Task.FromResult(quantidadeNotasCompra + quantidadeNfes + quantidadeNfces + quantidadeCfes);
        }

        public async Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoes(int idInicial, int idFinal,
            IEnumerable<Pessoa> pessoas, IEnumerable<ProdutoServico> produtosServicos,
            IEnumerable<ItemRelacaoProdutoFornecedor> relacaoProdutosFornecedor, IEnumerable<RelacaoCfop> relacoesCfop,
            IEnumerable<PagarReceber> pagamentosRecebimentos)
        {
            // All nine document sets are read from the context on every call, including calls that
            // return the cached list below.
            var notasCompra = _xmlDfeContext.ObterNotasDeCompra();
            var nfes = _xmlDfeContext.ObterNfes(true, false);
            var nfesCanceladas = _xmlDfeContext.ObterNfesCanceladas(true, false);
            var nfesSaida = _xmlDfeContext.ObterNfes(false, true);
            var nfesCanceladasSaida = _xmlDfeContext.ObterNfesCanceladas(false, true);
            var nfces = _xmlDfeContext.ObterNfces();
            var nfcesCanceladas = _xmlDfeContext.ObterNfcesCanceladas();
            var cfes = _xmlDfeContext.ObterCfes();
            var cfesCancelados = _xmlDfeContext.ObterCfesCancelados();

            // Both bounds are inclusive, so idInicial 1 and idFinal 3 return movements with Id 1,
            // 2 and 3; if idInicial is greater than idFinal the result is empty.
            if (_movimentacaoLista.IsNotNull())
                return await Task.FromResult(_movimentacaoLista.Movimentacoes.Where(m => m.Id >= idInicial && m.Id <= idFinal).ToList());
            
            _movimentacaoLista = new MovimentacaoLista();
            _movimentacaoLista.ProcessarMovimentacao(notasCompra, nfes, nfesSaida, nfces, cfes, pessoas, produtosServicos,
                relacaoProdutosFornecedor, relacoesCfop, pagamentosRecebimentos, nfesCanceladas,
                nfesCanceladasSaida, nfcesCanceladas, cfesCancelados);

            return await Task.FromResult(_movimentacaoLista.Movimentacoes.Where(m => m.Id >= idInicial && m.Id <= idFinal).ToList());
        }
    }
}
