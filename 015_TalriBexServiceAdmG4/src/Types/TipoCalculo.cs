/*
 * Four calculation kinds numbered zero to three; NaoContribuinte is the default.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoCalculo
    {
        NaoContribuinte = 0,
        Contribuinte = 1,
        Interestadual = 2,
        Interna = 3
    }
}
