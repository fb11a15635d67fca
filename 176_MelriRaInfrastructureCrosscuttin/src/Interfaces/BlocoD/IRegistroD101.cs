using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// PIS detail line under a D100 document. VL_ITEM and CST_PIS are plain value types, so they
    /// read 0 when never set. NAT_BC_CRED has no member with value 0, so an unset instance holds 0,
    /// which matches none of the named credit bases.
    /// </summary>
    public interface IRegistroD101 : IRegistro
    {
        /// <summary>
        /// Indicador da natureza do frete contratado
        /// </summary>
        NaturezaFrete IND_NAT_FRT { get; set; }
        /// <summary>
        /// Valor do item
        /// </summary>
        decimal VL_ITEM { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao PIS
        /// </summary>
        int CST_PIS { get; set; }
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
