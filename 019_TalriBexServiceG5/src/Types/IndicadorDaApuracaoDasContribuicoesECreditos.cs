/*
 * Chooses consolidated (1) or individualized (2) calculation. The value 0 has no member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDaApuracaoDasContribuicoesECreditos
    {
        Consolidacao = 1,
        Individualizado = 2
    }
}
