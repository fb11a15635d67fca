/*
 * Barcode content kinds: weight with three decimals, or price with two or three.
 */
namespace TalriBex.Framework.Models.Enums.Configuracoes
{
    public enum TipoInformacaoCodigoBarra
    {
        PesoTresDecimais = 1,
        PrecoDuasDecimais = 2,
        PrecoTresDecimais = 3,
    }
}
