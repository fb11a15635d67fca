/*
 * Chart of accounts kind: neutral 0, revenue 1, expense 2.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoPlanoDeConta
    {
        Neutra = 0,
        Receita = 1,
        Despesa = 2,
    }
}
