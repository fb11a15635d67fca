/*
 * Names the concentrator brands, numbered 0 to 2, with display names in Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum MarcaConcentrador
    {
        [Description("Company Tech")]
        CompanyTech,
        [Description("VW Tech")]
        VwTech,
        [Description("Galvolio")]
        Galvolio
    }
}
