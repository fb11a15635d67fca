using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// PIS line under a D500 document. NAT_BC_CRED starts its codes at 1, so a line built without
    /// setting it holds 0, which is not one of the defined credit bases.
    /// </summary>
    public interface IRegistroD501 : IRegistro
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
        /// Código da Base de Cálculo do Crédito - PIS
        /// </summary>
        CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }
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
