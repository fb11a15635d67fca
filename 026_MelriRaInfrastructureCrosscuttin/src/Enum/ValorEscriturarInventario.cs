/*
 * Numbers the bases an inventory can be valued at, from 0 to 15, one name per number with no
 * aliases.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The value an inventory is booked at.
    /// </summary>
    public enum ValorEscriturarInventario
    {
        /// <summary>
        /// Custo is 0, so an unset field of this type means Custo.
        /// </summary>
        Custo = 0,
        CustoMedio = 1,
        Venda = 2,
        ValorDeCompra = 3,
        Liquido = 4,
        ValorCustoAtualProdutoOuUltimoRegistroHistorico = 5,
        CustoMedioDoInventario = 6,
        ValorMedioCompras = 7,
        Vendas = 8,
        ValorDeVenda = 9,
        CustoMedioPersonalizado = 10,
        PrecoVenda = 11,
        PrecoCompra = 12,
        PrecoMedioPonderado = 13,
        MarkupPraticado = 14,
        ID = 15
    }
}
