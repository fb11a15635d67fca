
/*
 * Days until the first installment, as a read-only int.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento
{
    public interface IFormaPagamentoDiasPrimeiroVencimento
    {
        int DiasPrimeiraParcela { get; }      
    }
}
