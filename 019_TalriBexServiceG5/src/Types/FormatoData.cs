/*
 * Names date layouts by field order, by year width and by whether a separator is used. DiaMes is
 * 0.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum FormatoData
    {
        DiaMes,
        DiaMesAno4,
        MesAno4,
        DiaMesAno2,
        Ano4MesDia,
        Ano2MesDia,
        DiaMesAno4Separador,
        DiaMesAno2Separador,
        Ano4MesDiaSeparador,
        Ano2MesDiaSeparador,
        Ano2
    }
}
