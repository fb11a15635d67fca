/*
 * Single portfolio code, CobrancaSimplesComRegistro, with the integer value 18.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasCredisis
    {
        CobrancaSimplesComRegistro = 18
    }
}
