/*
 * Records a quantity held against a stock record, together with the reference of the record that
 * moved that stock. The full constructor rejects a zero quantity and empty references through
 * AssertionConcern, but the later setters change these values without repeating those checks.
 * DataMovimento is virtual and here reports the inclusion date from EntityBase.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    /// <summary>
    /// referencia para EstoqueProdutoMovimento || EstoqueCombustivelMovimento || EstoqueLiquidoMovimento ou EstoqueLiquidoBate
    /// </summary>
    [CollectionName("EstoquesQuantidade")]
    public class EstoqueQuantidade : EntityBase
    {
        public EstoqueQuantidade() { }
        /// <summary>
        /// All checks run before any assignment, so a rejected call sets no property; for example,
        /// quantidade 0 fails the first check whatever the references hold.
        /// </summary>
        public EstoqueQuantidade(decimal quantidade, ObjectId estoqueReferencia, ObjectId estoqueReferenciaParent, ObjectId id = default) : base(id)
        {
            // The message is built from the property name and the runtime type name, so a derived
            // type's name appears in the error.
            AssertionConcern.AssertArgumentFalse(quantidade == decimal.Zero, string.Format(Messages.exception_Invalido, nameof(Quantidade), this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(estoqueReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, nameof(EstoqueReferencia), this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(estoqueReferenciaParent.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, nameof(EstoqueReferenciaParent), this.GetType().Name));

            Quantidade = quantidade;
            EstoqueReferencia = estoqueReferencia;
            EstoqueReferenciaParent = estoqueReferenciaParent;
        }

        /// <summary>
        /// EstoqueProdutoReferencia || EstoqueCombustivelReferencia || EstoqueCombustivelBocalReferencia || EstoqueLiquidoReferencia || EstoqueLiquidoBateReferencia
        /// </summary>
        [Index]
        public virtual ObjectId EstoqueReferencia { get; protected set; }

        /// <summary>
        /// referencia que movimentou o estoque (normalmente movimentação)
        /// </summary>
        [Index]
        public virtual ObjectId EstoqueReferenciaParent { get; protected set; }

        /// <summary>
        /// Quantidade do movimento
        /// </summary>
        public virtual decimal Quantidade { get; protected set; }

        /// <summary>
        /// Unlike the constructor, this does not reject an empty reference, and it returns this so
        /// calls can be chained.
        /// </summary>
        public virtual EstoqueQuantidade SetarReferenciaParent(ObjectId estoqueReferenciaParent)
        {
            EstoqueReferenciaParent = estoqueReferenciaParent;

            return this;
        }

        /// <summary>
        /// subtrai quantidade
        /// </summary>
        public virtual void DecrementarQuantidade(decimal quantidade)
        {
            // There is no floor: a Quantidade of 5 decremented by 8 gives -3, and reaching 0 is
            // accepted even though the constructor forbids a zero quantity.
            Quantidade -= quantidade;
        }

        /// <summary>
        /// Sets the value directly, with none of the constructor's zero check.
        /// </summary>
        public virtual void SetarQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
        }

        /// <summary>
        /// Uses the DataInclusao inherited from EntityBase.
        /// </summary>
        public virtual DateTime DataMovimento => DataInclusao;
    }
}
