/*
 * Single portfolio code, Carteira21, with the integer value 21.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasUnicred
    {
        Carteira21 = 21
    }
}
