/*
 * Settable ObjectId link from an account movement to an installment.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public interface IMovimentoContaParcelaReferencia
    {
        ObjectId ParcelaReferencia { get; set; }
    }
}
