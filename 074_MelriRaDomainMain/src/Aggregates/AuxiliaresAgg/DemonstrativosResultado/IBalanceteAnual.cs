/*
 * Annual balance shape: everything from IBalanceteBase plus read-only sequences of annual item
 * lines and annual totals.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado
{
    public interface IBalanceteAnual : IBalanceteBase
    {
        IEnumerable<BalanceteItemAnual> Itens { get; }
        IEnumerable<TotalizacaoItemAnual> Totais { get; }
    }
}
