/*
 * Inventory value basis for Sintegra. CustoMedio is 0 here but 1 in ValorEscriturarInventario, so
 * values don't line up between the two enums.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum ValorEscriturarInventarioSintegra {
        CustoMedio = 0,
        PrecoCusto = 1,
        PrecoVenda = 2
    }
}
