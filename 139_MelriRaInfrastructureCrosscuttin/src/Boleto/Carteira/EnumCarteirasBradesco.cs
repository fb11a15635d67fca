/*
 * Portfolio codes 2, 3, 6 and 9, named after their number.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasBradesco
    {
        Carteira02 = 02,
        Carteira03 = 03,
        Carteira06 = 06,
        Carteira09 = 09
   }
}
