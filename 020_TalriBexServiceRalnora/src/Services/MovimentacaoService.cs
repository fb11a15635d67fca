/*
 * Builds sale and purchase movement lists for a movement id range by querying a Firebird database
 * and attaching child rows to each header. Both public list methods share one MovimentacaoLista.
 * It is built on the first call from the people, product, tax and payment data passed in, and
 * later calls only empty its movements, so their arguments go unused. Referenced notes are loaded
 * once into a lookup that every sale query reuses.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Objects;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceRalnora.Services
{
    public class MovimentacaoService : IMovimentacaoService
    {
        private readonly FirebirdContext _firebirdContext;
        private MovimentacaoLista _movimentacaoLista;
        /// <summary>
        /// Keyed by note id; it starts empty so the first call with references knows it must load
        /// it.
        /// </summary>
        private ILookup<int, NfRef> _referenciadas;

        public MovimentacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
            _referenciadas = Enumerable.Empty<NfRef>().ToLookup(n => n.Id);
        }

        public async Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal, IEnumerable<Pessoa> pessoas, IEnumerable<ProdutoServico> produtosServicos, IEnumerable<TributacaoFederal> tributacoesFederais, IEnumerable<PagarReceber> pagamentosRecebimentos)
        {
            // Reloads only while the lookup is empty, so a query that returns no rows is repeated
            // on every call.
            if (!_referenciadas.Any())
            {
                _referenciadas = (await _firebirdContext.QueryManyAsync<NfRef>(MovimentacaoQuery.NotaReferenciada())).ToLookup(r => r.Id);
            }

            // The list keeps the collections it was built with; later calls only reset its
            // movements so rows from an earlier range don't carry over.
            if (_movimentacaoLista.IsNull())
                _movimentacaoLista = new MovimentacaoLista(pessoas, produtosServicos, tributacoesFederais, pagamentosRecebimentos);
            else
                _movimentacaoLista.Movimentacoes.Clear();

            // With references only sales are added; purchases are passed as an empty sequence.
            var vendas = await ObterVendas(idInicial, idFinal, true);

            _movimentacaoLista.AdicionarMovimentacoes(vendas, Enumerable.Empty<Compras>());

            return _movimentacaoLista.Movimentacoes;
        }

        public async Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal, IEnumerable<Pessoa> pessoas, IEnumerable<ProdutoServico> produtosServicos, IEnumerable<TributacaoFederal> tributacoesFederais, IEnumerable<PagarReceber> pagamentosRecebimentos)
        {
            if (_movimentacaoLista.IsNull())
                _movimentacaoLista = new MovimentacaoLista(pessoas, produtosServicos, tributacoesFederais, pagamentosRecebimentos);
            else
                _movimentacaoLista.Movimentacoes.Clear();

            var vendas = await ObterVendas(idInicial, idFinal, false);
            var compras = await ObterCompras(idInicial, idFinal);

            _movimentacaoLista.AdicionarMovimentacoes(vendas, compras);

            return _movimentacaoLista.Movimentacoes;
        }

        private async Task<IEnumerable<Vendas>> ObterVendas(int idInicial, int idFinal, bool comReferencia)
        {
            // Child rows for the whole range come from three queries grouped by sale id, so each
            // sale is filled from memory rather than by one query per sale.
            var operadores = (await _firebirdContext.QueryManyAsync<Mov_Operadores>(MovimentacaoQuery.Operador(idInicial, idFinal))).ToLookup(o => o.Id_Venda);
            var pessaosAutorizadasNfe = (await _firebirdContext.QueryManyAsync<Nfe_AutXml>(MovimentacaoQuery.PessoaAutorizadaNfe(idInicial, idFinal))).ToLookup(p => p.Vendas_Id);
            var itensVendas = (await _firebirdContext.QueryManyAsync<Itevendas>(MovimentacaoQuery.IteVenda(idInicial, idFinal))).ToLookup(i => i.Id_Vendas);

            var vendas = await _firebirdContext.QueryManyAsync<Vendas>(comReferencia ? MovimentacaoQuery.VendaComReferencia(idInicial, idFinal) : MovimentacaoQuery.VendaSemReferencia(idInicial, idFinal));

            foreach (var venda in vendas)
            {
                // Indexing a lookup with a missing key yields an empty sequence, so a sale with no
                // child rows gets an empty list, not null.
                venda.PessoasDownloadsNfe = pessaosAutorizadasNfe[venda.Id].ToList();
                venda.ItensProdutos = itensVendas[venda.Id].ToList();
                // Matched on the sale's NfRef value, not its Id; null when no referenced note has
                // that id, including when the lookup has never been loaded.
                venda.Referenciada = _referenciadas[venda.NfRef].FirstOrDefault();
                venda.Operadores = operadores[venda.Id].ToList();
            }

            return vendas;
        }

        private async Task<IEnumerable<Compras>> ObterCompras(int idInicial, int idFinal)
        {            
            // Items are grouped by IdMovimentacao and matched against each purchase's Id.
            var itensCompras = (await _firebirdContext.QueryManyAsync<Itecompras>(MovimentacaoQuery.IteCompras(idInicial, idFinal))).ToLookup(i => i.IdMovimentacao);
            var compras = await _firebirdContext.QueryManyAsync<Compras>(MovimentacaoQuery.Compras(idInicial, idFinal));

            foreach (var compra in compras)
            {
                compra.Itens = itensCompras[compra.Id].ToList();
            }

            return compras;
        }

        public async Task<int> ObterMaiorIdMovimentacaoDaBase()
        {
            var maxIdVendas = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxVendasIdMovimentacao);
            var maxIdCompras = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxComprasIdMovimentacao);

            // Adding 0 keeps the result at zero or above: maxima 120 and 87 give 120, while -1 and
            // -5 give 0.
            return new List<int> { maxIdVendas, maxIdCompras }.Concat(new[] { 0 }).Max();
        }
    }
}
