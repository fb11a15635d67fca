/*
 * Says whether PIS/COFINS credit is generated. Sim is 0 and Nao is 1.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum GeraCreditoPisCofins
    {
        [Description("Sim")]
        Sim,
        [Description("Não")]
        Nao
    }
}
