/*
 * Chooses how a concentrator is reached: TCP/IP, a serial line or Master, each labelled by its
 * Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum FormaComunicacaoConcentrador
    {
        [Description("TCP/IP")]
        TcpIp,
        [Description("Serial")]
        Serial,
        [Description("Master")]
        Master
    }
}
