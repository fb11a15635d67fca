/*
 * Recipient's ICMS registration status, valued 1, 2 and 9, with no members in between.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum IndicadorIeDestinatario
    {
        ContribuinteIcms = 1,
        ContribuinteIsentoInscricaoIcms = 2,
        NaoContribuinte = 9
    }
}
