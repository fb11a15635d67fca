/*
 * Records, for one product within a physical stock count, the Estoque whose quantities that count
 * holds, and indexes both references. Its methods turn those quantities into
 * EstoqueFisicoQuantidadeItem objects that each carry this entity's Id as owner, so Id should be
 * set before items are built. A static method raises the reset event for a count id without
 * touching any instance.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Events;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    [CollectionName("EstoquesFisicosQuantidade")]
    public class EstoqueFisicoQuantidade: EntityBase
    {
        public EstoqueFisicoQuantidade()
        {
        }

        /// <summary>
        /// Inicializar runs first, before the references and Estoque are assigned; an omitted id
        /// reaches it as default(ObjectId).
        /// </summary>
        public EstoqueFisicoQuantidade(ObjectId estoqueFisicoReferencia, ObjectId produtoReferencia, Estoque estoque, ObjectId id = default(ObjectId))
        {
            Inicializar(id);
            EstoqueFisicoReferencia = estoqueFisicoReferencia;
            ProdutoReferencia = produtoReferencia;
            Estoque = estoque;
        }

        [Index("EstoqueFisicoReferencia")]
        public virtual ObjectId EstoqueFisicoReferencia { get; protected set; }

        [Index("ProdutoReferencia")]
        public virtual ObjectId ProdutoReferencia { get; protected set; }

        public virtual Estoque Estoque { get; protected set; }

        public virtual IEnumerable<EstoqueFisicoQuantidadeItem> ObterEstoqueFisicoQuantidadeItens()
        {
            // Only quantities above zero become items, and each is converted with
            // ObterItemEstoqueFisicoQuantidadeInicial; for quantities 5, 0 and -2, one item
            // results. Estoque must be non-null here.
            return Estoque.Quantidades
                .Where(x => x.Quantidade > 0M)
                .Select(a => {
                    return new EstoqueFisicoQuantidadeItem(Id, a, default(ObjectId)).ObterItemEstoqueFisicoQuantidadeInicial();
                })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Replaces the whole Estoque reference; the count and product references stay unchanged.
        /// </summary>
        public virtual void AtualizarEstoqueInicial(Estoque estoque)
        {
            Estoque = estoque;
        }

        public virtual IEnumerable<EstoqueFisicoQuantidadeItem> ObterEstoqueFisicoQuantidadeItens(IEnumerable<EstoqueQuantidade> quantidades)
        {
            // Unlike the parameterless overload, every given quantity is wrapped, zero or negative
            // ones included, and the initial-quantity step is not applied.
            return quantidades.Select(a => {
                return new EstoqueFisicoQuantidadeItem(Id, a, default(ObjectId));
            }).ToListEmptyWhenNull();
        }

        public virtual EstoqueFisicoQuantidadeItem ObterEstoqueFisicoQuantidadeItem(EstoqueQuantidade quantidade)
        {
            return new EstoqueFisicoQuantidadeItem(Id, quantidade, default(ObjectId));
        }

        /// <summary>
        /// Changes no state itself; whatever a reset does is left to handlers of
        /// ResetouEstoqueFisicoEvent.
        /// </summary>
        public static void ResetarEstoque(ObjectId id)
        {
            DomainEvent.Raise(new ResetouEstoqueFisicoEvent(id));
        }

        /// <summary>
        /// Always false, so serializers that follow the ShouldSerialize naming pattern leave
        /// EstoqueFisico out; the same holds for Produto below.
        /// </summary>
        public virtual bool ShouldSerializeEstoqueFisico()
        {
            return false;
        }

        public virtual EstoqueFisico EstoqueFisico { get; set; }

        public virtual bool ShouldSerializeProduto()
        {
            return false;
        }

        public virtual Produto Produto { get; set; }

        /// <summary>
        /// Report text is built from Estoque alone, by EstoqueInformacaoRelatorio.
        /// </summary>
        public virtual string ToTextRelatorio { get { return EstoqueInformacaoRelatorio.ToTextRelatorio(this.Estoque); } }
    }
}
