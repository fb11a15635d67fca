/*
 * Pairs a quantity with a sequence of products, using the same Criar/Com/Build chain as Detalhe:
 * each Com call sets the value on the receiver and returns a new Item copied from it.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
    public class Item
    {
        private Item()
        {
            
        }

        public Item(decimal quantidade, IEnumerable<Produto> produtos)
        {
            Quantidade = quantidade;

            Produtos = produtos;
        }

        public virtual decimal Quantidade { get; protected set; }

        public virtual IEnumerable<Produto> Produtos { get; protected set; }

        public static Item Criar()
        {
            return new Item();
        }

        public virtual Item ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;

            return Build();
        }

        public virtual Item ComProdutos(IEnumerable<Produto> produtos)
        {
            Produtos = produtos;

            return Build();
        }

        /// <summary>
        /// The new Item shares the same Produtos sequence reference, so the products themselves are
        /// not copied.
        /// </summary>
        public virtual Item Build()
        {
            return new Item(Quantidade, Produtos);
        }
    }
}
