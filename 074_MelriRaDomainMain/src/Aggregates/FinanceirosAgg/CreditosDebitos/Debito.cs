using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.CreditosVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.DebitosVO;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    /// <summary>
    /// Debit entry type; adds no members, so all of its state and behaviour comes from
    /// CreditoDebito.
    /// </summary>
    public partial class Debito : CreditoDebito
    {
    }
}
