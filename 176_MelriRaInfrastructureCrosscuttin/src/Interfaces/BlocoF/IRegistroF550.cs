using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF
{
    /// <summary>
    /// Revenue received in the month under payroll relief, with PIS and COFINS in one line. Worked
    /// example of the stated formula: VL_BC_PIS 10000.00 with ALIQ_PIS 0.65 gives VL_PIS 10000.00 ×
    /// 0.65 / 100 = 65.00. CFOP is nullable here, unlike in D200.
    /// </summary>
    public interface IRegistroF550 : IRegistro
    {
        /// <summary>
        /// Valor Total da Receita Recebida no Mês
        /// </summary>
        decimal VL_REC_COMP { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao PIS
        /// </summary>
        int CST_PIS { get; set; }
        /// <summary>
        /// Valor da parcela do PIS correspondente à desoneração da folha
        /// </summary>
        System.Nullable<decimal> VL_DESC_PIS { get; set; }
        /// <summary>
        /// Valor da Base de Cálculo do PIS
        /// </summary>
        System.Nullable<decimal> VL_BC_PIS { get; set; }
        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// </summary>
        System.Nullable<decimal> ALIQ_PIS { get; set; }
        /// <summary>
        /// Valor do PIS. VL_PIS = VL_BC_PIS x ALIQ_PIS/100
        /// </summary>
        System.Nullable<decimal> VL_PIS { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao COFINS
        /// </summary>
        int CST_COFINS { get; set; }
        /// <summary>
        /// Valor da parcela do COFINS correspondente à desoneração da folha
        /// </summary>
        System.Nullable<decimal> VL_DESC_COFINS { get; set; }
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
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1
        /// </summary>
        string COD_MOD { get; set; }
        /// <summary>
        /// Código Fiscal de Operações e Prestações
        /// </summary>
        System.Nullable<int> CFOP { get; set; }
        /// <summary>
        /// Código da conta analítica contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }
        /// <summary>
        /// Informações complementares
        /// </summary>
        string INFO_COMPL { get; set; }
    }
}
