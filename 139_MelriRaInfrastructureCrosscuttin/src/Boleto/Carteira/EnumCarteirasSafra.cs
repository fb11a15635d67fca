/*
 * Two portfolio codes, CobrancaSimples 1 and CobrancaVinculada 2.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasSafra
    {
        CobrancaSimples = 1,

        CobrancaVinculada = 2        
    }
}
