/*
 * ISSQN tax treatment numbered 0 to 4. Every member except NaoIncidenteIss carries a label, and
 * Normal is the default.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TributacaoIssqn
    {
        [Description("Normal")]
        Normal = 0,
        [Description("Retida")]
        Retida = 1,
        [Description("Substituta")]
        Substituta = 2,
        [Description("Isenta")]
        Isenta = 3,
        NaoIncidenteIss = 4
    }
}
