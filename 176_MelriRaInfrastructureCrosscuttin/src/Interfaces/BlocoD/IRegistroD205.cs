using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// COFINS line of a D200 consolidation, mirroring D201. CST_COFINS and VL_ITEM read 0 when
    /// unset, and the base, rate and value may stay null.
    /// </summary>
    public interface IRegistroD205 : IRegistro
    {
        /// <summary>
        /// Código da Situação Tributária referente ao COFINS
        /// </summary>
        int CST_COFINS { get; set; }
        /// <summary>
        /// Valor do item
        /// </summary>
        decimal VL_ITEM { get; set; }
        /// <summary>
        /// Valor da Base de Cálculo do COFINS
        /// </summary>
        System.Nullable<decimal> VL_BC_COFINS { get; set; }
        /// <summary>
        /// Alíquota do COFINS (em percentual)
        /// </summary>
        System.Nullable<decimal> ALIQ_COFINS { get; set; }
        /// <summary>
        /// Valor do COFINS
        /// </summary>
        System.Nullable<decimal> VL_COFINS { get; set; }
        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }
    }
}
