/*
 * CreditoDebito is the abstract partial base of Credito and extends CodigoDescricao with two
 * decimal amounts. Both have protected setters, so only this type and its subclasses can change
 * them.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    public abstract partial class CreditoDebito : CodigoDescricao
    {
        public virtual decimal Valor { get; protected set; }

        public virtual decimal ValorEditavel { get; protected set; }
    }
}
