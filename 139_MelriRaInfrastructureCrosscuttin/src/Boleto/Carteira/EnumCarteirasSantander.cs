/*
 * Three-digit portfolio codes 101, 102 and 201, stored as plain integers.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasSantander
    {
        CobrancaSimplesRapidaComRegistro = 101,

        CobrancaSimplesSemRegistro = 102,

        PenhorRapidaComRegistro = 201
    }
}
