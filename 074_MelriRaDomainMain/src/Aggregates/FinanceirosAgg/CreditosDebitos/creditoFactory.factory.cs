/*
 * SetarValor, inherited from the generic base, stores the amount, and Criar wraps it in a Credito.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    public class CreditoFactory : CreditoDebitoFactory<CreditoFactory>
    {
        public virtual Credito Criar()
        {
            return new Credito(Valor);
        }
    }
}
