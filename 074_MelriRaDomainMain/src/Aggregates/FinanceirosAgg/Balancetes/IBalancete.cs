/*
 * Trial balance with line items and totals, built on the period and filters from IBalanceteBase.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes
{
    public interface IBalancete : IBalanceteBase
    {
        IEnumerable<BalanceteItem> Itens { get; }
        IEnumerable<TotalizacaoItem> Totais { get; }
    }
}
