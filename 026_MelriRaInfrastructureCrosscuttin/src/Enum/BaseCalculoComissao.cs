/*
 * Lists the amounts a commission can be calculated on. Each member has its own explicit code from
 * 0 to 13, so reordering the members keeps their numbers.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The amount a commission is calculated on.
    /// </summary>
    public enum BaseCalculoComissao
    {
        /// <summary>
        /// No two members share a code, so casting a stored number back yields exactly one name.
        /// </summary>
        TotalBruto = 0,
        Total = 1,
        TotalLiquido = 2,
        Bruto = 3,
        ValorLiquido = 4,
        ValorBruto = 5,
        ValorTotal = 6,
        BaseBruta = 7,
        BaseLiquida = 8,
        BasePosRateioDesconto = 9,
        ValorCustoCompra = 10,
        ValorRecebidoPorTecnico = 11,
        PrecoLiquido = 12,
        MetaMensal = 13
    }
}
