/*
 * Portfolio codes 19 and 112, kept as explicit integer values.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasDaycoval
    {
        CarteiraCobranca19 = 19,

        CarteiraCobranca112 = 112
    }
}
