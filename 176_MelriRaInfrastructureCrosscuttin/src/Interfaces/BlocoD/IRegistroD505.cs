using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// COFINS line under a D500 document, with the same shape and default rules as D501.
    /// </summary>
    public interface IRegistroD505 : IRegistro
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
        /// Código da Base de Cálculo do Crédito - COFINS
        /// </summary>
        CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }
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
