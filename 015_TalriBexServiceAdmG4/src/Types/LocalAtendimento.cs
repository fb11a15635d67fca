/*
 * Service location: Interno is 0 and Externo is 1.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum LocalAtendimento
    {
        Interno,
        Externo
    }
}
