/*
 * Three account kinds: Caixa 0, Banco 1 and Cartao 2.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoConta
    {
        [Description("Caixa")]
        Caixa,
        [Description("Banco")]
        Banco,
        [Description("Cartão")]
        Cartao
    }
}
