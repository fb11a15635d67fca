/*
 * Arredondamento 0 is the default; the labels hold single letters, T and A.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum IndicadorArredondamentoTruncamento
    {
        [Description("T")]
        Truncamento = 1,
        [Description("A")]
        Arredondamento = 0,
    }
}
