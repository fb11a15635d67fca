/*
 * Builds credit or debit entries from a stored amount; the setter returns the concrete factory
 * type, so a chained call can reach that factory's own Criar.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    public class CreditoDebitoFactory<T> where T : CreditoDebitoFactory<T>
    {
        protected decimal Valor;

        public virtual T SetarValor(decimal valor)
        {
            Valor = valor;
            return (T)this;
        }
    }

    public class CreditoDebitoFactory : CreditoDebitoFactory<CreditoDebitoFactory>
    {
        public virtual CreditoDebito Criar(int codigo)
        {
            // Only code 1 yields a Credito; 0, 2 or any other value falls through to a Debito.
            if (codigo == 1)
                return new Credito(Valor);

            return new Debito(Valor);
        }
    }
}
