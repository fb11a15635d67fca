/*
 * Age unit: years (1) or months (2). The value 0 names no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UnidadeIdade
    {
        [Description("Anos")]
        Anos = 1,
        [Description("Meses")]
        Meses = 2
    }
}
