/*
 * Portfolio codes numbered contiguously from 1 to 6, so every integer in that range maps to a
 * member.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasBtg
    {
        CobrancaSimples = 1,

        CobrancaVinculada = 2,
        
        CobrancaCaucionada = 3,
        
        CobrancaDescontada = 4,
        
        CobrancaVendor = 5,

        CobrancaCessao = 6
    }
}
