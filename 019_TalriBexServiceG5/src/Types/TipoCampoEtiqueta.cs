/*
 * Six label field kinds valued 0 to 5, with Texto as the default; the Descriptions hold accented
 * Portuguese labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoCampoEtiqueta
    {
        [Description("Texto")]
        Texto,
        [Description("Código de barras")]
        CodigoBarras,
        [Description("Monetário")]
        Monetario,
        [Description("Número")]
        Numero,
        [Description("Imagem")]
        Imagem,
        [Description("Personalizado")]
        Personalizado
    }
}
