/*
 * Names the price-check terminal brands, numbered 0 to 2, with display names in Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum MarcaConsultaPreco
    {
        [Description("Gertec")]
        Gertec,
        [Description("Sweda")]
        Sweda,
        [Description("Elgin")]
        Elgin
    }
}
