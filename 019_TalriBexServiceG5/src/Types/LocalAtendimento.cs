/*
 * Service takes place internally (0) or externally (1).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum LocalAtendimento
    {
        [Description("Interno")]
        Interno,
        [Description("Externo")]
        Externo
    }
}
