/*
 * Voucher payment operation: received (0, the default) or issued (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoOperacaoPagamentoVale
    {
        Recebido = 0,
        Emitido = 1
    }
}
