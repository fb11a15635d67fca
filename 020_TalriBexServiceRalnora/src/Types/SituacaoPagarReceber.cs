/*
 * Payable or receivable status; Paga is an alias of Quitados, so both names share the value 1.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum SituacaoPagarReceber
    {
        Pendentes = 0,
        Quitados = 1,
        Paga = Quitados
    }
}
