/*
 * Holds a product's barcode, description and sale price for a lookup terminal; the identity fields
 * are fixed at construction and only the price changes afterwards.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos {
    public class ProdutoTerminalConsulta {
        #region Construtores

        public ProdutoTerminalConsulta(ObjectId id, string codigoBarra, string descricao) {
            Id = id;
            CodigoBarra = codigoBarra;
            Descricao = descricao;
        }

        /// <summary>
        /// Leaves Id at its default value and the barcode and description null.
        /// </summary>
        public ProdutoTerminalConsulta() {
        }

        #endregion

        #region Propriedades

        public virtual ObjectId Id { get; }
        public virtual string CodigoBarra { get; }
        public virtual string Descricao { get; }
        /// <summary>
        /// Neither constructor sets this, so it stays 0 until SetarPrecoVenda is called.
        /// </summary>
        public virtual decimal PrecoVenda { get; private set; }

        #endregion

        /// <summary>
        ///     Seta preço de venda.
        /// </summary>
        /// <param name="precoVenda">
        ///     Valor o qual será setado para o campo PrecoVenda atual.
        /// </param>
        public virtual ProdutoTerminalConsulta SetarPrecoVenda(decimal precoVenda) {
            PrecoVenda = precoVenda;
            // Returning the same instance lets creation and pricing chain, as in new
            // ProdutoTerminalConsulta(id, codigo, descricao).SetarPrecoVenda(9.90m).
            return this;
        }
    }
}
