using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// COFINS counterpart of the D101 line, with the same shape and the same default-value rules.
    /// When a D100 document carries both contributions, one item is described once in each list
    /// with the same VL_ITEM.
    /// </summary>
    public interface IRegistroD105 : IRegistro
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
        /// Código da Situação Tributária referente ao COFINS
        /// </summary>
        int CST_COFINS { get; set; }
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
