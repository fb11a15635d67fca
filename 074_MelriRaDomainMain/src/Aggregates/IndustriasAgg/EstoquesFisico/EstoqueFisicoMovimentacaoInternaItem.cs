/*
 * Holds one line of an internal stock movement: its quantities, product, origin and destination
 * stock references, and its stock items. Assigning ItensEstoque, from the constructor or ComItens,
 * copies the items into Lista and runs Processar on each one, first with the item set and then
 * with Quantidades. The constructor sets Quantidades before ItensEstoque so that this processing
 * sees the final quantities. Criar, the Com methods and Build act as a fluent builder, and Build
 * returns a new instance whose items are processed again.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    public class EstoqueFisicoMovimentacaoInternaItem
    {
        public virtual IEnumerable<EstoqueQuantidade> Quantidades { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual string CodigoInterno { get; protected set; }
        public virtual ObjectId ProdutoReferencia { get; protected set; }
        public virtual ObjectId EstoqueFisicoQuantidadeOrigemReferencia { get; protected set; }
        public virtual ObjectId EstoqueFisicoQuantidadeDestinoReferencia { get; protected set; }
        /// <summary>
        /// Read-only copy of the items made by CarregarItensEstoque; it stays unassigned until
        /// ItensEstoque gets a value that is not null.
        /// </summary>
        public virtual IEnumerable<IItemEstoque> Lista { get { return _lista; } }

        private IEnumerable<IItemEstoque> _lista;

        private IEnumerable<IItemEstoque> _itensEstoque;
        public virtual IEnumerable<IItemEstoque> ItensEstoque
        {
            get { return _itensEstoque; }
            // Each assignment reprocesses the items against whatever Quantidades holds at that
            // moment.
            protected set
            {
                _itensEstoque = value;
                CarregarItensEstoque(_itensEstoque);
            }
        }

        /// <summary>
        /// Used only by Criar, which starts an empty builder instance.
        /// </summary>
        private EstoqueFisicoMovimentacaoInternaItem()
        {
        }

        public EstoqueFisicoMovimentacaoInternaItem(
            IEnumerable<EstoqueQuantidade> quantidades,
            string descricao,
            string codigoInterno,
            ObjectId produtoReferencia,
            ObjectId estoqueFisicoQuantidadeOrigemReferencia,
            ObjectId estoqueFisicoQuantidadeDestinoReferencia,
            IEnumerable<IItemEstoque> itensEstoque)
        {
            Quantidades = quantidades;
            Descricao = descricao;
            CodigoInterno = codigoInterno;
            ProdutoReferencia = produtoReferencia;
            EstoqueFisicoQuantidadeOrigemReferencia = estoqueFisicoQuantidadeOrigemReferencia;
            EstoqueFisicoQuantidadeDestinoReferencia = estoqueFisicoQuantidadeDestinoReferencia;
            // Placed after the Quantidades assignment so CarregarItensEstoque passes the given
            // quantities to Processar.
            ItensEstoque = itensEstoque.ToListEmptyWhenNull();
        }

        private void CarregarItensEstoque(IEnumerable<IItemEstoque> itens)
        {
            // With a null argument, _lista keeps its earlier value.
            if (itens.IsNull())
                return;

            _lista = itens.ToListEmptyWhenNull();

            // The loop runs over the _lista copy, while Processar gets the original enumerable
            // passed in.
            foreach (var item in _lista)
            {
                item.Processar(itens);
                item.Processar(Quantidades);
            }
        }

        public virtual string ToTextRelatorio => EstoqueInformacaoRelatorio.ToTextRelatorio(this);
        /// <summary>
        /// Adds up the amounts, so quantities of 2.5 and 1.5 give 4.0, and an empty set gives 0.
        /// </summary>
        public virtual decimal Quantidade => Quantidades.Sum(x => x.Quantidade);

        /// <summary>
        /// Builds one outgoing entry per quantity, tied to the origin reference and the given
        /// movement id.
        /// </summary>
        public virtual IEnumerable<EstoqueFisicoQuantidadeItem> ObterItensOrigem(ObjectId idMovimentacaoInterna)
        {
            return
                Quantidades.Select(
                    x =>
                        new EstoqueFisicoQuantidadeItem(EstoqueFisicoQuantidadeOrigemReferencia, x).
                            ObterItemMovimentacaoInternaSaida(idMovimentacaoInterna));
        }

        /// <summary>
        /// Mirrors ObterItensOrigem, but builds incoming entries against the destination reference.
        /// </summary>
        public virtual IEnumerable<EstoqueFisicoQuantidadeItem> ObterItensDestino(ObjectId idMovimentacaoInterna)
        {
            return
                Quantidades.Select(
                    x =>
                        new EstoqueFisicoQuantidadeItem(EstoqueFisicoQuantidadeDestinoReferencia, x).
                            ObterItemMovimentacaoInternaEntrada(idMovimentacaoInterna));
        }

        public static EstoqueFisicoMovimentacaoInternaItem Criar()
        {
            return new EstoqueFisicoMovimentacaoInternaItem();
        }

        public virtual EstoqueFisicoMovimentacaoInternaItem ComQuantidades(
            IEnumerable<EstoqueQuantidade> quantidades)
        {
            Quantidades = quantidades;
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInternaItem ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInternaItem ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInternaItem ComProdutoReferencia(ObjectId produtoReferencia)
        {
            ProdutoReferencia = produtoReferencia;
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInternaItem ComEstoqueFisicoQuantidadeOrigemReferencia(
            ObjectId estoqueFisicoQuantidadeOrigemReferencia)
        {
            EstoqueFisicoQuantidadeOrigemReferencia = estoqueFisicoQuantidadeOrigemReferencia;
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInternaItem ComEstoqueFisicoQuantidadeDestinoReferencia(
            ObjectId estoqueFisicoQuantidadeDestinoReferencia)
        {
            EstoqueFisicoQuantidadeDestinoReferencia = estoqueFisicoQuantidadeDestinoReferencia;
            return this;
        }

        /// <summary>
        /// If ComQuantidades is called after this, the items were processed with the old
        /// quantities, but Build processes them again with the final ones.
        /// </summary>
        public virtual EstoqueFisicoMovimentacaoInternaItem ComItens(
            IEnumerable<IItemEstoque> itens)
        {
            ItensEstoque = itens;
            return this;
        }

        /// <summary>
        /// Returns a separate object, so processing happens again with the builder's final
        /// Quantidades, and the builder itself stays unchanged.
        /// </summary>
        public virtual EstoqueFisicoMovimentacaoInternaItem Build()
        {
            return new EstoqueFisicoMovimentacaoInternaItem(
                Quantidades,
                Descricao,
                CodigoInterno,
                ProdutoReferencia,
                EstoqueFisicoQuantidadeOrigemReferencia,
                EstoqueFisicoQuantidadeDestinoReferencia,
                ItensEstoque);
        }
    }
}
