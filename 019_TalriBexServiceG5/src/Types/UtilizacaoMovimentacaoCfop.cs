/*
 * CFOP movement usage: entry (0), exit (1) or both (2), each with a label.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UtilizacaoMovimentacaoCfop
    {
        [Description("Entrada")]
        Entrada = 0,
        [Description("Saída")]
        Saida = 1,
        [Description("Entrada e Saída")]
        Ambos = 2,
    }
}
