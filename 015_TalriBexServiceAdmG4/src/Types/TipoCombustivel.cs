/*
 * Declares only Gasolina, at zero, which is also the default value.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoCombustivel
    {
        Gasolina = 0,
    }
}
