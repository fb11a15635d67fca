/*
 * Two units: Dias at zero, which is the default, and Meses at one.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoValidade
    {
        Dias = 0,
        Meses = 1,
    }
}
