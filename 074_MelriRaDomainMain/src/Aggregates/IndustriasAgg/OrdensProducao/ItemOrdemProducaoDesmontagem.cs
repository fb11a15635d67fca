/*
 * Describes one item of a disassembly production order. It holds the product references, the stock
 * entry used, a description and a unit of measure, and it can produce report text. The public
 * constructor sets everything except Quantidade. SetarQuantidade then assigns the quantity and
 * returns the same item, so it can be chained after construction. The parameterless constructor
 * leaves every property at its default.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao

{
    /// <summary>
    /// Classe de Item Ordem Producao Desmontagem
    /// </summary>
    public class ItemOrdemProducaoDesmontagem
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemOrdemProducaoDesmontagem(ObjectId produtoServicoReferencia, ObjectId produtoReferencia, Estoque estoque, string produtoDescricao, string unidadeMedida)
        {
            ProdutoServicoReferencia = produtoServicoReferencia;
            ProdutoReferencia = produtoReferencia;
            // The Estoque object passed in is stored as the stock used by this item.
            // ToTextRelatorio reads from it later.
            EstoqueUtilizado = estoque;
            ProdutoDescricao = produtoDescricao;
            UnidadeMedida = unidadeMedida;
        }
        #region Propertys

        /// <summary>
        /// ProdutoServicoReferencia
        /// </summary>
        public virtual ObjectId ProdutoServicoReferencia { get; protected set; }

        /// <summary>
        /// ProdutoReferencia
        /// </summary>
        public virtual ObjectId ProdutoReferencia { get; protected set; }

        /// <summary>
        /// EstoqueUtilizado
        /// </summary>
        public virtual Estoque EstoqueUtilizado { get; protected set; }

        /// <summary>
        /// Quantidade
        /// </summary>
        public virtual decimal Quantidade { get; protected set; }

        /// <summary>
        /// ProdutoDescricao
        /// </summary>
        public virtual string ProdutoDescricao { get; protected set; }

        /// <summary>
        /// UnidadeMedida
        /// </summary>
        public virtual string UnidadeMedida { get; protected set; }

        /// <summary>
        /// ToTextRelatorio
        /// </summary>
        public virtual string ToTextRelatorio
        {
            // Nothing is cached. Every read calls EstoqueInformacaoRelatorio with the current
            // EstoqueUtilizado, so the text follows any change to that stock.
            get { return EstoqueInformacaoRelatorio.ToTextRelatorio(EstoqueUtilizado); }
        }
        #endregion

        #region Functions

        /// <summary>
        /// SetarQuantidade
        /// </summary>
        public virtual ItemOrdemProducaoDesmontagem SetarQuantidade(decimal quantidade)
        {
            // Quantidade stays 0 until this method is called, because neither constructor sets it.
            Quantidade = quantidade;
            return this;
        }
        #endregion

        /// <summary>
        /// Construtor
        /// </summary>
        public ItemOrdemProducaoDesmontagem()
        {

        }

    }
}
