/*
 * Tax categories for ICMS (0–6), ISS (7–13), cancellations (14) and discounts (15), each with a
 * Portuguese label. Apart from the two Tributado members and the last two, each category comes in
 * a numbered pair.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Tributacao
    {
        [Description("Tributado Icms")]
        IcmsTributado = 0,
        /// <summary>
        /// Members 1 and 2 share one label, as do 3/4, 5/6, 8/9, 10/11 and 12/13, so one label maps
        /// back to two values.
        /// </summary>
        [Description("Substituição tributária Icms")]
        IcmsSubstituicaoTributaria1 = 1,
        [Description("Substituição tributária Icms")]
        IcmsSubstituicaoTributaria2 = 2,
        [Description("Isenção Icms")]
        IcmsIsento1 = 3,
        [Description("Isenção Icms")]
        IcmsIsento2 = 4,
        [Description("Não tributado Icms")]
        IcmsNaoTributado1 = 5,
        [Description("Não tributado Icms")]
        IcmsNaoTributado2 = 6,
        /// <summary>
        /// The ISS members repeat the ICMS pattern shifted by 7. For example, IcmsIsento1 is 3 and
        /// IssIsento1 is 10.
        /// </summary>
        [Description("Tributado Iss")]
        IssTributado = 7,
        [Description("Substituição tributária Iss")]
        IssSubstituicaoTributaria1 = 8,
        [Description("Substituição tributária Iss")]
        IssSubstituicaoTributaria2 = 9,
        [Description("Isenção Iss")]
        IssIsento1 = 10,
        [Description("Isenção Iss")]
        IssIsento2 = 11,
        [Description("Não tributado Iss")]
        IssNaoTributado1 = 12,
        [Description("Não tributado Iss")]
        IssNaoTributado2 = 13,
        [Description("Cancelamentos")]
        Cancelamentos = 14,
        [Description("Desconstos")]
        Descontos = 15
    }
}
