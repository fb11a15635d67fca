/*
 * Stores a customer debit entry recording a payment made with credits, with an ObjectId pointing
 * to the related movement.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente
{
    public class ItemDebitoCliente : ItemCreditoDebitoCliente
    {
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        public override string Origem { get { return "Pagamento efetuado com créditos"; } }

        public ItemDebitoCliente() : base()
        {

        }
    }
}
