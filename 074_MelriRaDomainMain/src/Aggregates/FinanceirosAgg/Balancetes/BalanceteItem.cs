/*
 * A trial balance line that extends the base value, code and sub-items with the tree entity it
 * belongs to.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
// ReSharper disable UnusedAutoPropertyAccessor.Global

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes
{
    public class BalanceteItem : BalanceteItemBase
    {
        private readonly IEntityTree entity;

        public virtual IEntityTree Entity => entity;

        public BalanceteItem()
            :base()
        {

        }
    }
}
