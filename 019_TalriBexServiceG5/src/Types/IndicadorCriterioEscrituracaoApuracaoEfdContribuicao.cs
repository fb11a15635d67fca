/*
 * Gives the bookkeeping criterion for EFD-Contribuições as cash or accrual basis, with codes 1, 2
 * and 9. The values 3 to 8 and the default 0 name nothing.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorCriterioEscrituracaoApuracaoEfdContribuicao
    {
        [Description("Regime de caixa (Escrituração consolidada)")]
        RegimeDeCaixaEscrituracaoConsolidada = 1,
        [Description("Regime de competência (Escrituração consolidada)")]
        RegimeDeCompetenciaEscrituracaoConsolidada = 2,
        [Description("Regime de competência (Escrituração detalhada)")]
        RegimeDeCompetenciaEscrituracaoDetalhada = 9
    }
}
