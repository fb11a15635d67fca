/*
 * Portfolio codes 1, 3 and 9; the integers between them have no member.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasSicoob
    {
        CarteiraSimples = 1,

        CarteiraGarantida = 3,

        NovaCarteiraCobranca = 9
    }
}
