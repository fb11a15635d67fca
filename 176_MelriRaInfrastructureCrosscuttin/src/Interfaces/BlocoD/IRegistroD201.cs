using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// PIS line of a D200 consolidation. Only the base, rate and value are nullable, so CST_PIS and
    /// VL_ITEM always carry a number, 0 when unset.
    /// </summary>
    public interface IRegistroD201 : IRegistro
    {
        /// <summary>
        /// Código da Situação Tributária referente ao PIS
        /// </summary>
        int CST_PIS { get; set; }
        /// <summary>
        /// Valor do item
        /// </summary>
        decimal VL_ITEM { get; set; }
        /// <summary>
        /// Valor da Base de Cálculo do PIS
        /// </summary>
        System.Nullable<decimal> VL_BC_PIS { get; set; }
        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// </summary>
        System.Nullable<decimal> ALIQ_PIS { get; set; }
        /// <summary>
        /// Valor do PIS
        /// </summary>
        System.Nullable<decimal> VL_PIS { get; set; }
        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }
    }
}
