/*
 * Operation nature usage: labeled entry and exit, plus unlabeled purchases (2) and sales (3).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UtilizacaoNaturezaOperacao
    {
        [Description("Entrada")]
        Entrada = 0,
        [Description("Saída")]
        Saida = 1,
        Compras = 2,
        Vendas = 3
    }
}
