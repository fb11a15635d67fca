/*
 * Credito passes the given amount, the number 1 and the text "Crédito" to the CreditoDebito
 * constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    public class Credito : CreditoDebito
    {
        public Credito(decimal valor) : base(valor, 1, "Crédito") { }
    }
}
