/*
 * Recipient IE indicator with values 1, 2 and 9; Contribuinte is an alias of 1 and Isento an alias
 * of 2.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum IndicadorIeDestinatario
    {
        ContribuinteIcms = 1,
        ContribuinteIsentoInscricaoIcms,
        NaoContribuinte = 9,
        Contribuinte = ContribuinteIcms,
        Isento = ContribuinteIsentoInscricaoIcms
    }
}
