/*
 * Credito is 0 and Debito 1, with accented Descriptions.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeOperacaoCartaoPos
    {
        [Description("Crédito")]
        Credito,
        [Description("Débito")]
        Debito,
    }
}
