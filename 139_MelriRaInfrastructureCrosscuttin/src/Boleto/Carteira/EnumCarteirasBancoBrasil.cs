/*
 * Portfolio codes. Values 5 and 6 are skipped, so CobrançaDiretaEspecialCarteira17 is 7 and
 * CobrancaSimplesComRegistro is 8.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasBancoBrasil
    {
        CobrancaSimples = 01,

        CobrancaVinculada = 02,

        CobrancaCaucionada = 03,

        CobrancaDescontada = 04,

        CobrançaDiretaEspecialCarteira17 = 07,
        
        CobrancaSimplesComRegistro = 08

    }
}
