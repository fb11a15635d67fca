/*
 * Holds one extra line attached to a table bill item: a product reference, display text, quantity,
 * unit price and price table reference, built through a fluent chain that starts at Criar. Each
 * Com method writes its value onto the receiver and then returns a fresh copy from Build. A chain
 * such as Criar().ComQuantidade(2).ComPrecoUnitario(3m) therefore ends on a copy that carries
 * every value set along the way. ObterValorTotal turns the stored figures into a money amount.
 */
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public class ItemMesaContaAdicional
    {
        #region "Construtores"

        /// <summary>
        /// Private, so instances come only from Criar or Build; all properties start at their
        /// defaults: an empty ObjectId, null strings and zero decimals.
        /// </summary>
        private ItemMesaContaAdicional()
        {
        }

        /// <summary>
        /// Called only by Build, to copy the five current values into a new object.
        /// </summary>
        private ItemMesaContaAdicional(MongoDB.Bson.ObjectId produtoempresareferencia, string descricaotela, decimal quantidade, decimal precounitario, string tabelaPrecoReferencia)
        {
            this.ProdutoEmpresaReferencia = produtoempresareferencia;
            this.DescricaoTela = descricaotela;
            this.Quantidade = quantidade;
            this.PrecoUnitario = precounitario;
            this.TabelaPrecoReferencia = tabelaPrecoReferencia;
        }

        #endregion

        #region "Propriedades"

        public virtual MongoDB.Bson.ObjectId ProdutoEmpresaReferencia { get; protected set; }

        public virtual string DescricaoTela { get; protected set; }

        public virtual decimal Quantidade { get; protected set; }
         
        public virtual decimal PrecoUnitario { get; protected set; }

        public virtual string TabelaPrecoReferencia { get; protected set; }

        #endregion

        #region "Metodos Estáticos"

        /// <summary>
        /// Returns a new instance holding the receiver's current values, so the object each Com
        /// method hands back is a separate snapshot rather than the receiver itself.
        /// </summary>
        protected virtual ItemMesaContaAdicional Build()
        {
           return new ItemMesaContaAdicional(                                      
                                      ProdutoEmpresaReferencia,
                                      DescricaoTela,
                                      Quantidade,
                                      PrecoUnitario,
                                      TabelaPrecoReferencia );
        }

        public static ItemMesaContaAdicional Criar()
        {
            return new ItemMesaContaAdicional();
        }

        #endregion

        #region "Comportamentos e Verificadores"

        /// <summary>
        /// The text goes through HelperObjectId.TryParseReferencia before it is stored, unlike the
        /// other Com methods, which store their argument as given.
        /// </summary>
        public virtual ItemMesaContaAdicional ComProdutoEmpresaReferencia(string produtoempresareferencia)
        {
            this.ProdutoEmpresaReferencia = HelperObjectId.TryParseReferencia(produtoempresareferencia);
            return this.Build();
        }

        public virtual ItemMesaContaAdicional ComDescricaoTela(string descricaotela)
        {
            this.DescricaoTela = descricaotela;
            return this.Build();
        }

        public virtual ItemMesaContaAdicional ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return this.Build();
        }

        public virtual ItemMesaContaAdicional ComPrecoUnitario(decimal precounitario)
        {
            this.PrecoUnitario = precounitario;
            return this.Build();
        }

        public virtual ItemMesaContaAdicional ComTabelaPreco(string tabelaPrecoReferencia)
        {
            this.TabelaPrecoReferencia = tabelaPrecoReferencia;
            return this.Build();
        }

        /// <summary>
        /// Multiplies the unit price, this line's own quantity and the caller's itemQuantidade. For
        /// example, PrecoUnitario 2.50, Quantidade 2 and itemQuantidade 3 give 2.50 × 2 × 3 =
        /// 15.00, and a zero in any factor gives zero.
        /// </summary>
        public virtual decimal ObterValorTotal(decimal itemQuantidade)
        {
            return this.PrecoUnitario * this.Quantidade * itemQuantidade;
        }

        #endregion
    }
}
