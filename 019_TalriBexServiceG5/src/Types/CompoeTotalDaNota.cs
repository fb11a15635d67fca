/*
 * Whether an item adds to the invoice total, with Sim at 0 and Nao at 1, reverse of Cancelado.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum CompoeTotalDaNota
    {
        [Description("Sim")]
        Sim = 0,

        [Description("Não")]
        Nao = 1
    }
}
