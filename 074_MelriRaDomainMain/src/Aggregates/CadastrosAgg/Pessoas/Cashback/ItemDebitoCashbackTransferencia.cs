/*
 * Records the outgoing side of a cashback transfer, pointing to the receiving person.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemDebitoCashbackTransferencia : ItemCreditoDebitoCashback, IItemCreditoDebitoCashbackObservacao
    {
        public virtual ObjectId PessoaDestinoReferencia { get; protected set; }
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Origem and Tipo match the credit counterpart, so only the class tells the direction
        /// apart.
        /// </summary>
        public override string Origem
        {
            get { return "Cashback transferido"; }
        }

        public override string Tipo
        {
            get { return "Transferência"; }
        }
    }
}
