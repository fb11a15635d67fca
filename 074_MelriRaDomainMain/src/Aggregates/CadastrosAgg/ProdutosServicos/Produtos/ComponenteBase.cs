/*
 * Holds one component of a composite product by description, product reference and an optional
 * flag. PreencherProduto later resolves the full Produto from a list, and serialization leaves
 * that Produto out.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public abstract class ComponenteBase
    {
        protected ComponenteBase(string produtoDescricao, ObjectId produtoReferencia, bool opcional)
        {
            // The description must have at least one character, and the reference must not be
            // default or empty.
            AssertionConcern.AssertArgumentLength(produtoDescricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Produto", GetType().Name));
            AssertionConcern.AssertArgumentFalse(produtoReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Produto", GetType().Name));

            ProdutoDescricao = produtoDescricao;
            ProdutoReferencia = produtoReferencia;
            Opcional = opcional;
        }

        public ComponenteBase() { }

        public virtual string ProdutoDescricao { get; protected set; }

        public virtual ObjectId ProdutoReferencia { get; protected set; }

        public virtual bool Opcional { get; protected set; }

        public virtual Produto Produto { get; protected set; }

        /// <summary>
        /// Returning false tells serializers that follow the ShouldSerialize naming pattern to skip
        /// Produto.
        /// </summary>
        public virtual bool ShouldSerializeProduto()
        {
            return false;
        }

        public virtual void PreencherProduto(IEnumerable<ProdutoServico> produtos)
        {
            // The first entry with a matching Id is used; the as cast gives null when nothing
            // matches or the match is not a Produto.
            Produto = produtos.FirstOrDefault(a => a.Id.Equals(ProdutoReferencia)) as Produto;
        }
    }
}
