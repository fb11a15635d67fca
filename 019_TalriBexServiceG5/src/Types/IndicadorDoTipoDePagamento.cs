/*
 * Cash (0), term (1) or other (2) payment, numbered the same way as IndicadorFormaPagamento.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDoTipoDePagamento
    {
        AVista = 0,
        APrazo = 1,
        Outros = 2
    }
}
