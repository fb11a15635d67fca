/*
 * Kind of value that barcode information carries: a weight with three decimals, or a price with
 * two or three.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoInformacaoCodigoBarras
    {
        [Description("Peso com 3 casas decimais")]
        PesoTresDecimais = 0,
        [Description("Preço com 2 casas decimais")]
        PrecoDuasDecimais = 1,
        [Description("Preço com 3 casas decimais")]
        PrecoTresDecimais = 2,
    }
}
