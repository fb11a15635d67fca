/*
 * Three-state prolonged-use flag: yes (0, the default), no (1), or null (2).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UsoProlongado
    {
        [Description("Sim")]
        Sim = 0,
        [Description("Não")]
        Nao = 1,
        [Description("Nulo")]
        Nulo = 2,
    }
}
