/*
 * Two connection states, each with an uppercase Description code.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum StatusLanCfe
    {
        [Description("CONECTADO")]
        Conectado,
        [Description("NAO_CONECTADO")]
        NaoConectado
    }
}
