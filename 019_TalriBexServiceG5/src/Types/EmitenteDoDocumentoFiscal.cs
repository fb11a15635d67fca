/*
 * Tells own issue from third-party issue, and the Descriptions hold the single-letter codes P and
 * T.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum EmitenteDoDocumentoFiscal
    {
        [Description("P")]
        EmissaoPropria,
        [Description("T")]
        EmissaoDeTerceiros
    }
}
