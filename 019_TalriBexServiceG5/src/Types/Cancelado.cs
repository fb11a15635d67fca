/*
 * Cancelled flag where Sim is 1 and Nao is 0, the reverse of CompoeTotalDaNota.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Cancelado
    {
        [Description("Sim")]
        Sim = 1,

        [Description("Não")]
        Nao = 0
    }
}
