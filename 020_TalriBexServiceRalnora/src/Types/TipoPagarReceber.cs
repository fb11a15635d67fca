/*
 * Account type: 0 for receivable and 1 for payable.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum TipoPagarReceber
    {
        Receber = 0,
        Pagar = 1
    }
}
