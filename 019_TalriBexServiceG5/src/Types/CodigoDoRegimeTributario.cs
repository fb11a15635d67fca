/*
 * Tax regime codes 1 to 3 with display texts; default value 0 is not a member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum CodigoDoRegimeTributario
    {
        [Description("Simples nacional")]
        SimplesNacional = 1,

        [Description("Simples nacional - excesso de receita bruta")]
        ExcessoSublimiteReceitaBruta = 2,

        [Description("Regime normal")]
        RegimeNormal = 3
    }
}
