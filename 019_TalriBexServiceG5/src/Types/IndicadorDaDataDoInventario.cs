/*
 * Tells, with codes 0 to 3, how the inventory date relates to the last day of the calendar year
 * and to the balance sheet date.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDaDataDoInventario
    {
        LevantadoNoUltimoDiaDoAnoCivilCoincidenteComADataDoBalanco = 0,
        LevantadoNoUltimoDiaDoAnoCivilDivergenteDaDataDoBalanco = 1,
        LevantadoNaDataDoBalancoDivergenteDoUltimoDiaDoAnoCivil = 2,
        LevantadoEmDataDivergenteDaDataDoUltimoBalancoEDivergenteDoUltimoDiaDoAnoCivil = 3
    }
}
