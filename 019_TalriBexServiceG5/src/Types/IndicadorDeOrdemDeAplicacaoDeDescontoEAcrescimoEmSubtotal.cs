/*
 * Codes which applies first on a subtotal: the discount D (0) or the surcharge A (1).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal
    {
        [Description("D")]
        Desconto = 0,
        [Description("A")]
        Acrescimo = 1
    }
}
