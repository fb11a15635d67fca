/*
 * Nao is 0 and is coded N, and Sim is 1 and is coded S.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeCancelamento
    {
        [Description("N")]
        Nao = 0,
        [Description("S")]
        Sim = 1
    }
}
