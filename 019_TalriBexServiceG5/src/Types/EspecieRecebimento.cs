/*
 * Lists kinds of receipt. The order differs from EspeciePagamentoPadrao, so Cheque is 1 here but 3
 * there.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum EspecieRecebimento
    {
        [Description("Dinheiro")]
        Dinheiro,
        [Description("Cheque")]
        Cheque,
        [Description("Cartão")]
        Cartao,
        [Description("Vale")]
        Vale,
        [Description("Convênio")]
        Convenio
    }
}
