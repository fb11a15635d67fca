/*
 * A debit entry with code 2 whose Valor is negated while ValorEditavel keeps the given sign.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    public partial class Debito : CreditoDebito
    {
        public Debito(decimal valor) : base(valor, 2, "Débito")
        { Valor = valor * decimal.MinusOne; }
    }
}
