/*
 * Account plan nature: 0 is neutral, 1 is revenue and 2 is expense.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum TipoPlanoConta
    {
        Neutra = 0,
        Receita = 1,
        Despesa = 2
    }
}
