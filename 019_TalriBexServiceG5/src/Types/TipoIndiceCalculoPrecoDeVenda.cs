/*
 * Index used to calculate a sale price. Only Markup and MargemBruta carry labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoIndiceCalculoPrecoDeVenda
    {
        [Description("Markup")]
        Markup = 0,
        [Description("Margem bruta")]
        MargemBruta = 1,
        MargemDeLucro = 2,
        Percentual = 3
    }
}
