/*
 * A credit entry with code 1 and description "Crédito", keeping the amount's sign.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    public class Credito : CreditoDebito
    {
        public Credito(decimal valor) : base(valor, 1, "Crédito")
        { }
    }
}
