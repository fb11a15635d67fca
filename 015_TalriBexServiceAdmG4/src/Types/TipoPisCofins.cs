/*
 * Selects Pis at zero, which is the default, or Cofins at one.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoPisCofins
    {
        Pis = 0,
        Cofins = 1,
    }
}
