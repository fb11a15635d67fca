/*
 * Same chain as the credit factory, but Criar always returns a Debito carrying the stored amount.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    public class DebitoFactory : CreditoDebitoFactory<DebitoFactory>
    {
        public virtual Debito Criar()
        {
            return new Debito(Valor);
        }
    }
}
