/*
 * Credit at 1 or debit at 2; zero matches neither.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoCreditoDebito
    {
        Credito = 1,
        Debito = 2,
    }
}
