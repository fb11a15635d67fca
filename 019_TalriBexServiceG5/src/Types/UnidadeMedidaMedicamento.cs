/*
 * Medicine measure unit: boxes (1) or bottles (2). The value 0 names no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UnidadeMedidaMedicamento
    {
        [Description("Caixas")]
        Caixas = 1,
        [Description("Frascos")]
        Frascos = 2,
    }
}
