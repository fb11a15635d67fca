/*
 * Drug packaging unit: box at 1 or bottle at 2, with singular labels.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum UnidadeMedidaMedicamento
    {
        [Description("Caixa")]
        Caixas = 1,
        [Description("Frasco")]
        Frascos = 2,
    }
}
