/*
 * Holds one member, Parcelamento, so its only defined value is 0.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum RelatorioGerencialPadrao
    {
        [Description("Parcelamento")]
        Parcelamento,
    }
}
