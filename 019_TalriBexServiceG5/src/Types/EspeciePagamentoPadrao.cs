/*
 * Lists the payment kinds that can be set as a default, each with a Portuguese Description.
 * Dinheiro is 0 and CartaoPos is 6.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum EspeciePagamentoPadrao
    {
        [Description("Dinheiro")]
        Dinheiro,
        [Description("Cartão")]
        Cartao,
        [Description("Prazo")]
        Prazo,
        [Description("Cheque")]
        Cheque,
        [Description("Vale")]
        Vale,
        [Description("Convênio")]
        Convenio,
        [Description("Cartão POS")]
        CartaoPos
    }
}
