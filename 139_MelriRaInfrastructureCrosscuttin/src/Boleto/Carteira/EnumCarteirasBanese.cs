/*
 * Two portfolio codes, 1 and 4; integers 2 and 3 have no member.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasBanese
    {
        CarteiraSimples = 01,

        CarteiraDescontada = 04,

    }
}
