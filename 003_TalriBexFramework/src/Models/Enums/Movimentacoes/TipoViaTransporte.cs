/*
 * Transport routes numbered 1 to 12 without gaps; zero is unnamed, so a default value matches no
 * route.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoViaTransporte
    {
        Maritima = 1,
        Fluvial = 2,
        Lacustre = 3,
        Aerea = 4,
        Postal = 5,
        Ferroviaria = 6,
        Rodoviaria = 7,
        CondutoRedeTransmissao = 8,
        MeiosProprios = 9,
        EntradaSaidaFicta = 10,
        Courier = 11,
        Handcarry = 12,
    }
}
