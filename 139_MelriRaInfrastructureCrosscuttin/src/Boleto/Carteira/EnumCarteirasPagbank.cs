/*
 * Single portfolio code, CobrancaSimples, with the integer value 1.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasPagbank
    {
        CobrancaSimples = 1
    }
}
