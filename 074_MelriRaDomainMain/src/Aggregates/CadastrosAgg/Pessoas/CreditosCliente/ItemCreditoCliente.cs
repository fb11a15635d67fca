/*
 * Stores a customer credit entry whose origin text labels it as a sale return or payment reversal,
 * with an ObjectId pointing to that return.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente
{
    public class ItemCreditoCliente : ItemCreditoDebitoCliente
    {
        public virtual ObjectId DevolucaoReferencia { get; protected set; }

        public override string Origem { get { return "Devolução de venda/Estorno de pagamento"; } }

        public ItemCreditoCliente() : base()
        {

        }
    }
}
