/*
 * Pairs a quantity with a sequence of products. It is built through the constructor or fluently
 * from Criar, where each Com method sets one value and returns a copy made by Build.
 */
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Aggregates.Scanntech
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

        public decimal Quantidade { get; protected set; }
        public IEnumerable<Produto> Produtos { get; protected set; }

        public static Item Criar()
        {
            return new Item();
        }

        public Item ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Item ComProdutos(IEnumerable<Produto> produtos)
        {
            Produtos = produtos;
            return Build();
        }

        /// <summary>
        /// The copy shares the Produtos sequence reference with this instance.
        /// </summary>
        public Item Build()
        {
            return new Item(Quantidade, Produtos);
        }
    }
}
