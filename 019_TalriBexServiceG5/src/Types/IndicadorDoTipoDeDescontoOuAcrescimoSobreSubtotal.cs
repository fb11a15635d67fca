/*
 * Codes a subtotal discount or surcharge as a money value V or a percentage P.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal
    {
        [Description("V")]
        ValorMonetario = 0,
        [Description("P")]
        Percentual = 1
    }
}
