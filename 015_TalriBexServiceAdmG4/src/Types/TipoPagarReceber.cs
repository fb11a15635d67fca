/*
 * Two values; Receber is zero, so it is the default.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoPagarReceber
    {
        Receber = 0,
        Pagar = 1,
    }
}
