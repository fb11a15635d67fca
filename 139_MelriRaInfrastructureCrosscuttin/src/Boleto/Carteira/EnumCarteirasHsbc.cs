/*
 * Single portfolio code, CobrancaSimplesComRegistro, with the integer value 1.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasHsbc
    {
        CobrancaSimplesComRegistro = 01
    }
}
