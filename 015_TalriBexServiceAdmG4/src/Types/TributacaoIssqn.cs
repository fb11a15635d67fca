/*
 * Modes run from 0 to 4; Retida through Isenta take 1 to 3 implicitly, each with a one-letter
 * Description, while NaoTributado has none.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum TributacaoIssqn
    {
        [Description("N")]
        Normal = 0,

        [Description("R")]
        Retida,

        [Description("S")]
        Substituta,

        [Description("I")]
        Isenta,
        NaoTributado = 4
    }
}
