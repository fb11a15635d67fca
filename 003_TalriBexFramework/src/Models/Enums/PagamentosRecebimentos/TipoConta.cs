/*
 * Account kind: bank at 0, the default, or cash book 1.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoConta
    {
        Banco = 0,
        LivroCaixa = 1,
    }
}
