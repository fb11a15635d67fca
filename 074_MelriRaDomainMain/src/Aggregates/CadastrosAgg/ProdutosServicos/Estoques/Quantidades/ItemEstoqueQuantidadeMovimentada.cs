/*
 * Movement record for a single item, exposing a parent stock reference and a net quantity.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    using MongoDB.Bson;
    #region using

    #endregion

    public class ItemEstoqueQuantidadeMovimentada : EstoqueQuantidadeMovimentada
    {
        #region SecaoAtributos

        private readonly ObjectId estoqueReferenciaParent;

        public virtual ObjectId EstoqueReferenciaParent
        {
            get
            {
                return estoqueReferenciaParent;
            }
        }

        public virtual decimal Quantidade
        {
            get
            {
                // Counts only the starting, inbound and outbound quantities, with none of the
                // production, reservation or adjustment terms. Example: 10 + 5 - 3 gives 12.
                return QuantidadeInicial + QuantidadeEntrada - QuantidadeSaida;
            }
        }

        #endregion

        #region Construtores

        public ItemEstoqueQuantidadeMovimentada() : base()
        {

        }
        #endregion
    }
}
