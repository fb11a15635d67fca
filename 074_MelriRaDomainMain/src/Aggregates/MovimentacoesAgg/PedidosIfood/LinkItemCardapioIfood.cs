/*
 * Links a company product to an iFood menu through two ObjectId references, stored as an entity
 * with its own Id. Each fluent method sets one reference on the current object and returns a new
 * copy made by Build. Build carries the Id along, so a chain started with Criar keeps the Id set
 * by the protected constructor.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood
{
    /// <summary>
    /// Essa classe representa a Entidade item do link de um Cardapio Ifood
    /// </summary>
    [CollectionName("LinksItemCardapioIfood")]
    public class LinkItemCardapioIfood : EntityBase
    {
        #region 1 - Builder

        /// <summary>
        /// Reached through Criar. The Id starts at ObjectId.Empty and is kept through every Build
        /// copy.
        /// </summary>
        protected LinkItemCardapioIfood()
        {
            Id = ObjectId.Empty;
        }
        public LinkItemCardapioIfood(ObjectId produtoEmpresaReferencia, ObjectId cardapioReferencia, ObjectId id = default(ObjectId))
        {
            Id = id;
            ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            CardapioReferencia = cardapioReferencia;
        }

		/// <summary>
		/// The PorProdutoEmpresaReferencia specification filters on this property.
		/// </summary>
		[Index("ProdutoEmpresaReferencia")]
		public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }

        public virtual ObjectId CardapioReferencia { get; protected set; }
        #endregion


        #region 2 - Fluent Creation

        public static LinkItemCardapioIfood Criar()
        {
            return new LinkItemCardapioIfood();
        }

        private LinkItemCardapioIfood Build()
        {
            return new LinkItemCardapioIfood
            (
                ProdutoEmpresaReferencia,
                CardapioReferencia,
                Id
            );
        }

        public virtual LinkItemCardapioIfood ComProdutoEmpresaReferencia(ObjectId produtoEmpresaReferencia)
        {
            // The receiver is mutated first, so the original object also keeps the new reference
            // alongside the returned copy.
            ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            return Build();
        }

        public virtual LinkItemCardapioIfood ComCardapioReferencia(ObjectId cardapioReferencia)
        {
            CardapioReferencia = cardapioReferencia;
            return Build();
        }

        #endregion
    }
}
