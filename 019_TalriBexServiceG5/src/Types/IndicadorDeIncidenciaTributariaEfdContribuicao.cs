/*
 * Gives the tax incidence regime for EFD-Contribuições: only non-cumulative (1), only cumulative
 * (2) or both (3), as the Description texts spell out. A default 0 matches no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeIncidenciaTributariaEfdContribuicao
    {
        [Description("Escrituração de operações com incidência exclusivamente no regime não-cumulativo (Lucro Real)")]
        ExclusivamenteNoRegimeNaoCumulativo = 1,
        [Description("Escrituração de operações com incidência exclusivamente no regime cumulativo (Lucro Presumido)")]
        ExclusivamenteNoRegimeCumulativo = 2,
        [Description("Escrituração de operações com incidência nos regimes cumulativo e não-cumulativo")]
        NosRegimesCumulativosENaoCumulativos = 3
    }
}
