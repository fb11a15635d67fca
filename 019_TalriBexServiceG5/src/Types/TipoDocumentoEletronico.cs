/*
 * Nfe is 0 and Nfce 1, with the Descriptions "NFe" and "NFCe".
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoDocumentoEletronico
    {
        [Description("NFe")]
        Nfe,
        [Description("NFCe")]
        Nfce
    }
}
