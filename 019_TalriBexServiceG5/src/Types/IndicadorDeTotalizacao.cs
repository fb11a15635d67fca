/*
 * Totals cover the day (0) or the month (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeTotalizacao
    {
        TotalDoDia = 0,
        TotalDoMes = 1
    }
}
