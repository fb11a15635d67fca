/*
 * Three certificate options numbered 1 to 3, so the default value 0 has no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoCertificadoCfe
    {
        [Description("AC-SAT Sefaz")]
        AcSatSefaz = 1,
        [Description("ICP-Brasil")]
        IcpBrasil = 2,
        [Description("Renovar Certificado")]
        RenovacaoCertificadoIcpBrasil = 3
    }
}
