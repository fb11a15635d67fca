/*
 * Value at which inventory is recorded: cost price, average cost, sale price or last purchase,
 * numbered 0 to 3 with labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum ValorEscriturarInventario
    {
        [Description("Preço de custo")]
        Custo = 0,
        [Description("Custo médio")]
        CustoMedio = 1,
        [Description("Preço de venda")]
        Venda = 2,
        [Description("Última compra")]
        UltimaCompra = 3,
    }
}
