/*
 * Taxpayer classification with two values: NaoContribuinte and its alias Isento are 0, while
 * Contribuinte and its alias ContribuinteICMS are 1.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum Classificacao
    {
        NaoContribuinte,
        Contribuinte,
        ContribuinteICMS = Contribuinte,
        Isento = NaoContribuinte
    }
}
