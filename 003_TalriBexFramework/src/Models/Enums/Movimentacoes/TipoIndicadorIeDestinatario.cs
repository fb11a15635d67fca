/*
 * Recipient state registration indicator valued 1, 2 and 9, each with a label; zero and 3 to 8 are
 * unnamed.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoIndicadorIeDestinatario
    {
        [Description("Contribuinte ICMS")]
        ContribuinteIcms = 1,
        [Description("Contribuinte isento de Inscrição do ICMS")]
        ContribuinteIsentoInscricaoIcms = 2,
        [Description("Não Contribuinte")]
        NaoContribuinte = 9,
    }
}
