/*
 * Portfolio codes 11, 12, 14 and 41; casting any other integer gives an unnamed value.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasCaixa
    {
        CobrancaSimples = 11,

        CobrancaRapida = 12,

        CobrancaSemRegistro = 14,

        CobrancaDescontada = 41
    }
}
