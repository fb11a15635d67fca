using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    /// <summary>
    ///     Factory for Itens
    /// </summary>
    public class Item
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Default constructor for serialization
        /// </summary>
        private Item()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Item" /> class
        /// </summary>
        /// <param name = "produtos">The produtos</param>
        public Item(IEnumerable<Produto> produtos)
        {
            // Stores the given sequence by reference; changes to the caller's collection, or a
            // lazy query, show through Produtos.
            this.Produtos = produtos;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The produtos.
        /// </summary>
        public virtual IEnumerable<Produto> Produtos { get; protected set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The criar.
        /// </summary>
        /// <returns>
        /// The <see cref="Item"/>.
        /// </returns>
        public static Item Criar()
        {
            // Returns an empty seed whose Produtos is null until ComProdutos sets it.
            return new Item();
        }

        /// <summary>
        /// The com produtos.
        /// </summary>
        /// <param name="produtos">
        /// The produtos.
        /// </param>
        /// <returns>
        /// The <see cref="Item"/>.
        /// </returns>
        public virtual Item ComProdutos(IEnumerable<Produto> produtos)
        {
            // Also mutates this instance, so the seed and the returned copy share the same product
            // sequence.
            this.Produtos = produtos;
            return this.Build();
        }

        /// <summary>
        /// The build.
        /// </summary>
        /// <returns>
        /// The <see cref="Item"/>.
        /// </returns>
        public virtual Item Build()
        {
            // The new Item receives the same sequence reference, not a copy of its elements.
            return new Item(this.Produtos);
        }

        #endregion
    }
}
