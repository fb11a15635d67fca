/*
 * Gives the recipient's state registration status as 1, 2 or 9, each labelled by Description.
 * Padrao at 10 has no label.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorIeDestinatario
    {
        [Description("Contribuinte ICMS")]
        ContribuinteIcms = 1,
        [Description("Contribuinte isento de Inscrição do ICMS")]
        ContribuinteIsentoInscricaoIcms = 2,
        [Description("Não Contribuinte")]
        NaoContribuinte = 9,
        Padrao = 10
    }
}
