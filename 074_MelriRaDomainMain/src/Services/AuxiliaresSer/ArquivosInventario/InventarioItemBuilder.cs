/*
 * Builds inventory items for a set of company products by joining each product with its moved
 * stock quantities, state and federal taxation, and value to record, all looked up by ObjectId.
 * Callers create an instance with Init, optionally set the zero-or-negative flag and the taxation
 * type, then call Build. Build processes the products in parallel and puts accepted items into a
 * shared concurrent queue. It then returns that queue filtered by the chosen taxation type.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario
{
    public class InventarioItemBuilder
    {
        private readonly IEnumerable<ProdutoEmpresa> _produtosEmpresa;
        private readonly IDictionary<ObjectId, EstoqueQuantidadeMovimentada> _quantidadesMovimentadas;
        private readonly IDictionary<ObjectId, TributacaoEstadual> _tributacoesEstadual;
        private readonly IDictionary<ObjectId, TributacaoFederal> _tributacoesFederal;
        private readonly IDictionary<ObjectId, EstoqueValorEscriturarInventario> _valoresEscriturar;
        /// <summary>
        /// Filled from several threads by Build's parallel loop, so it is a ConcurrentQueue. Item
        /// order follows which thread finishes first, not the order of _produtosEmpresa.
        /// </summary>
        private readonly ConcurrentQueue<InventarioItem> _itensGerados;

        private bool _comQuantidadeZeradaOuNegativa;
        /// <summary>
        /// Build's switch sends any value without its own case to the default branch, which returns
        /// every generated item.
        /// </summary>
        private TiposTributacaoInventario _tipoTributacao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private InventarioItemBuilder(IEnumerable<ProdutoEmpresa> produtosEmpresa, IEnumerable<EstoqueQuantidadeMovimentada> quantidadesMovimentadas, 
            IEnumerable<TributacaoEstadual> tributacoesEstadual, IEnumerable<TributacaoFederal> tributacoesFederal, IEnumerable<EstoqueValorEscriturarInventario> valoresEscriturar)
        {
            _produtosEmpresa = produtosEmpresa;
            // Quantities and values to record are keyed by their stock reference, while taxations
            // are keyed by their own Id. Build looks them up with the product's matching reference
            // fields, so these keys must line up.
            _quantidadesMovimentadas = MonteDicionario(quantidadesMovimentadas, x => x.EstoqueReferencia);
            _tributacoesEstadual = MonteDicionario(tributacoesEstadual, x => x.Id);
            _tributacoesFederal = MonteDicionario(tributacoesFederal, x => x.Id);
            _valoresEscriturar = MonteDicionario(valoresEscriturar, x => x.Referencia);
            _itensGerados = new ConcurrentQueue<InventarioItem>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static InventarioItemBuilder Init(IEnumerable<ProdutoEmpresa> produtosEmpresa, IEnumerable<EstoqueQuantidadeMovimentada> quantidadesMovimentadas,
            IEnumerable<TributacaoEstadual> tributacoesEstadual, IEnumerable<TributacaoFederal> tributacoesFederal, 
            IEnumerable<EstoqueValorEscriturarInventario> valoresEscriturar)
        {
            return new InventarioItemBuilder(produtosEmpresa, quantidadesMovimentadas, tributacoesEstadual, tributacoesFederal, valoresEscriturar);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InventarioItemBuilder ComQuantidadeZeradaOuNegativa(bool quantidadeZeradaOuNegativa)
        {
            _comQuantidadeZeradaOuNegativa = quantidadeZeradaOuNegativa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InventarioItemBuilder ComGerarSomenteSubstituicaoTributaria(TiposTributacaoInventario tipoTributacao)
        {
            _tipoTributacao = tipoTributacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<InventarioItem> Build()
        {
            Parallel.ForEach(_produtosEmpresa, produto =>
            {
                EstoqueQuantidadeMovimentada movimentadoAux;
                TributacaoEstadual tributacaoEstadualAux;
                TributacaoFederal tributacaoFederalAux;
                InventarioItem itemAux;

                var quantidadeMovimentada = FetchById(_quantidadesMovimentadas, produto.EstoqueReferencia);
                // A product with no movement record still yields an item, using an
                // EstoqueQuantidadeMovimentadaZero built from the product instead.
                if (quantidadeMovimentada == null)
                    quantidadeMovimentada = new EstoqueQuantidadeMovimentadaZero(produto);

                movimentadoAux = quantidadeMovimentada;
                // Either taxation is null when the product's reference is not in its dictionary,
                // and InventarioItem receives that null as is.
                tributacaoEstadualAux = FetchById(_tributacoesEstadual, produto.TributacaoEstadualReferencia);
                tributacaoFederalAux = FetchById(_tributacoesFederal, produto.TributacaoFederalReferencia);

                var valoreEscriturado = FetchById(_valoresEscriturar, produto.EstoqueReferencia);
                // A product with no value to record gets 0.
                var decimalAux = valoreEscriturado?.ValorEscriturar ?? 0.0M;

                itemAux = new InventarioItem(produto, tributacaoEstadualAux, tributacaoFederalAux, movimentadoAux.QuantidadeEntrada, movimentadoAux.QuantidadeSaida,
                                    movimentadoAux.QuantidadeInicial, movimentadoAux.QuantidadeComposicao, decimalAux);

                // Items whose computed Quantidade is zero or below are dropped unless
                // ComQuantidadeZeradaOuNegativa(true) was called. Adding to the queue is the only
                // shared write inside the loop.
                if (itemAux.Quantidade > decimal.Zero || _comQuantidadeZeradaOuNegativa)
                {
                    _itensGerados.Enqueue(itemAux);
                }
            });

            // The taxation filter runs only after Parallel.ForEach has finished, over the full
            // queue. Each branch calls ToList, so the caller gets a materialized list.
            switch (_tipoTributacao)
            {
                case TiposTributacaoInventario.TodosOsItens:
                    return _itensGerados.ToList();

                case TiposTributacaoInventario.SubstituicaoTributaria:
                    return _itensGerados.Where(x => x.IsSubstituicaoTributaria).ToList();

                case TiposTributacaoInventario.Tributados:
                    return _itensGerados.Where(x => x.IsTributado).ToList();

                case TiposTributacaoInventario.NaoTributados:
                    return _itensGerados.Where(x => x.IsNaoTributado).ToList();

                default:
                    return _itensGerados.ToList();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IDictionary<ObjectId, T> MonteDicionario<T>(IEnumerable<T> itens, Func<T, ObjectId> chave)
        {
            var itensAux = new Dictionary<ObjectId, T>();

            // A null sequence gives an empty dictionary. When keys repeat, the first item is kept
            // and later ones are ignored, so Add never throws for a duplicate.
            foreach (var item in itens ?? Enumerable.Empty<T>())
                if (!itensAux.ContainsKey(chave(item)))
                    itensAux.Add(chave(item), item);

            return itensAux;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static T FetchById<T>(IDictionary<ObjectId, T> itens, ObjectId id) where T : class
        {
            // A missing id returns null instead of throwing. The class constraint is what allows
            // null as the result.
            return itens.TryGetValue(id, out var value) ? value : null;
        }
    }
}
