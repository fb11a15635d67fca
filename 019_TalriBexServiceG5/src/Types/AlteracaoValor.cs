/*
 * Acréscimo (0) or Desconto (1) applied to a value, with display texts.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum AlteracaoValor
    {
        [Description("Acréscimo")]
        Acrescimo = 0,

        [Description("Desconto")]
        Desconto = 1
    }
}
