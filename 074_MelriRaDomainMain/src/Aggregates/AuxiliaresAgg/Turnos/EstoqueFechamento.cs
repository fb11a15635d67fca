using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    /// <summary>
    /// Class for closing stock
    /// </summary>
    public class EstoqueFechamento
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EstoqueFechamento"/> class.
        /// </summary>
        /// <param name="produtoServicoReferencia">
        /// Reference for ProdutoServico
        /// </param>
        /// <param name="descricao">
        /// Description of the class
        /// </param>
        /// <param name="quantidadeSaldo">
        /// Balance amount of the class
        /// </param>
        public EstoqueFechamento(ObjectId produtoServicoReferencia, string descricao, decimal quantidadeSaldo)
        {
            // Values are stored as given, with no check: the description may be null and the
            // balance may be zero or negative. An empty ObjectId is accepted as the product
            // reference. Setters are protected, so after construction only this class or a
            // subclass can change them.
            ProdutoServicoReferencia = produtoServicoReferencia;
            Descricao = descricao;
            QuantidadeSaldo = quantidadeSaldo;
        }

        /// <summary>
        /// Gets the ProdutoServicoReferencia property
        /// </summary>
        public virtual ObjectId ProdutoServicoReferencia { get; protected set; }

        /// <summary>
        /// Gets the Descricao property
        /// </summary>
        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Gets the QuantidadeSaldo property
        /// </summary>
        public virtual decimal QuantidadeSaldo { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EstoqueFechamento"/> class.
        /// </summary>
        public EstoqueFechamento()
        {
        }
    }
}
