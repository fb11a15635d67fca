/*
 * Tax kind with three members, valued 0 to 2.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum TipoPisCofins
    {
        Pis = 0,
        Cofins = 1,
        PIS = 2
    }
}
