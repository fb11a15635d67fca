/*
 * Label alignment choices Esquerda, Centro and Direita, valued 0 to 2, each with a display text.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum AlinhamentoEtiqueta
    {
        [Description("Esquerda")]
        Esquerda = 0,

        [Description("Centro")]
        Centro = 1,

        [Description("Direita")]
        Direita = 2
    }
}
