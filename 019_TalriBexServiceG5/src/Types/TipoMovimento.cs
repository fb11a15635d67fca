/*
 * Movement direction, entry (0) or exit (1), each with a label, plus an unlabeled Compra (2).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoMovimento
    {
        [Description("Entrada")]
        Entrada = 0,
        [Description("Saída")]
        Saida = 1,
        Compra = 2
    }
}
