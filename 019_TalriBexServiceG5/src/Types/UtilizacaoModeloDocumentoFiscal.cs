/*
 * Usage of a fiscal document model: entry, exit, both, or CTRC, numbered 0 to 3 with labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UtilizacaoModeloDocumentoFiscal
    {
        [Description("Entrada")]
        Entrada = 0,
        [Description("Saída")]
        Saida = 1,
        [Description("Entrada e Saída")]
        Ambos = 2,
        [Description("CTRC")]
        Ctrc = 3,
    }
}
