/*
 * Builds an empty balance snapshot whose parent stock reference is ObjectId.Empty, whatever
 * parentObjectId is passed.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    using MongoDB.Bson;
    public class EstoqueQuantidadeMovimentadaSaldoZero : EstoqueQuantidadeMovimentadaSaldo
    {
        #region Construtores
        /// <summary>
        /// default vazio
        /// </summary>
        public EstoqueQuantidadeMovimentadaSaldoZero(ObjectId parentObjectId) : base()
        {
            this.EstoqueReferenciaParent = ObjectId.Empty;
        }

        #endregion
    }
}
