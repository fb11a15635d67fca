/*
 * Tax-situation code scheme for an item: CSOSN (0) or CST (1).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoStItem
    {
        [Description("CSOSN")]
        Csosn = 0,
        [Description("CST")]
        Cst = 1,
    }
}
