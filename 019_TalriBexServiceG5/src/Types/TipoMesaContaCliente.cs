/*
 * Table versus customer account kind, with Indefinido at 0 as the default value.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoMesaContaCliente
    {
        [Description("Indefinido")]
        Indefinido = 0,
        [Description("Mesa")]
        Mesa = 1,
        [Description("Conta cliente")]
        ContaCliente = 2,
    }
}
