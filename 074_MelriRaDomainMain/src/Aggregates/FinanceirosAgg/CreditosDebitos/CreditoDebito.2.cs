/*
 * Shared base for credits and debits. It rejects a zero amount and stores the amount in both Valor
 * and ValorEditavel.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos
{
    public abstract partial class CreditoDebito : CodigoDescricao
    {
        protected CreditoDebito(decimal valor, int codigo, string descricao)
            : base(codigo, descricao)
        {
            // A zero amount fails here before anything is stored. Subclasses may then change
            // Valor, as Debito does when it negates it.
            AssertionConcern.AssertArgumentFalse(valor == decimal.Zero, string.Format(Messages.exception_Invalido, "valor", GetType().Name));
            Valor = valor;
            ValorEditavel = valor;
        }
    }
}
