/*
 * Receivable, payable or Boleto kind, stored as int. Receber is 0 and so the default.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoPagarReceber : int
    {
        [Description("Receber")]
        Receber = 0,
        [Description("Pagar")]
        Pagar = 1,
        [Description("Boleto")]
        Boleto = 2,
    }
}
