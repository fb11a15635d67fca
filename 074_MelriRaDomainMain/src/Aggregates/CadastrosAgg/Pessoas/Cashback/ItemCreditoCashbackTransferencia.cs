/*
 * Records the incoming side of a cashback transfer, with the sending person's id and an
 * observation.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemCreditoCashbackTransferencia : ItemCreditoDebitoCashback, IItemCreditoDebitoCashbackObservacao
    {
        /// <summary>
        /// The class declares no constructor, so this stays at its default unless a subclass sets
        /// it.
        /// </summary>
        public virtual ObjectId PessoaOrigemReferencia { get; protected set; }
        public virtual string Observacao { get; protected set; }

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
