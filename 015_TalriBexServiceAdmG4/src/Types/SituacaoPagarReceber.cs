/*
 * Two states, each with a second name that shares its value.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum SituacaoPagarReceber
    {
        Pendentes = 0,
        Quitados = 1,
        EmAberto = Pendentes,
        Liquidado = Quitados

    }
}
