using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C175: cupom fiscal emitido por ECF (código 2D), NF-e (código 55) e emitido em processo eletronico (códigos 59, 60).
    /// </summary>
    public interface IRegistroC175 : IRegistro
    {
        /// <summary>
        /// 02 - CFOP N 4 - N Código Fiscal de Operação e Prestação
        /// </summary>
        int CFOP { get; set; }

        /// <summary>
        /// 03 - VL_OPR N - - OC Valor da operação na combinação de CST_ICMS, CFOP e alíquota do ICMS
        /// </summary>
        decimal? VL_OPR { get; set; }

        /// <summary>
        /// 04 - VL_DESC N - - OC Valor do desconto comercial
        /// </summary>
        decimal? VL_DESC { get; set; }

        /// <summary>
        /// 05 - CST_PIS C 2 - N Código da Situação Tributária referente ao PIS, conforme a Tabela indicada no item 4.3.3.
        /// </summary>
        int CST_PIS { get; set; }

        /// <summary>
        /// 06 - VL_BC_PIS N - - OC Valor da base de cálculo do PIS.
        /// </summary>
        decimal? VL_BC_PIS { get; set; }

        /// <summary>
        /// 07 - ALIQ_PIS N (6) OC/OP Alíquota do PIS (em percentual).
        /// </summary>
        decimal? ALIQ_PIS { get; set; }

        /// <summary>
        /// 08 - QUANT_BC_PIS N - - OC Quantidade – Base de cálculo PIS.
        /// </summary>
        decimal? QUANT_BC_PIS { get; set; }

        /// <summary>
        /// 09 - ALIQ_PIS N (8) OC/OP Alíquota do PIS (em reais)
        /// </summary>
        decimal? ALIQ_PIS_QUANT { get; set; }

        /// <summary>
        /// 10 - VL_PIS N - - OC Valor do PIS.
        /// </summary>
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// 11 - CST_COFINS C 2 - N Código da Situação Tributária referente ao COFINS, conforme a Tabela indicada no item 4.3.4.
        /// </summary>
        int CST_COFINS { get; set; }

        /// <summary>
        /// 12 - VL_BC_COFINS N - - OC Valor da base de cálculo da COFINS.
        /// </summary>
        decimal? VL_BC_COFINS { get; set; }

        /// <summary>
        /// 13 - ALIQ_COFINS N (6) OC/OP Alíquota do COFINS (em percentual).
        /// </summary>
        decimal? ALIQ_COFINS { get; set; }

        /// <summary>
        /// 14 - QUANT_BC_COFINS N - - OC Quantidade – Base de cálculo COFINS
        /// </summary>
        decimal? QUANT_BC_COFINS { get; set; }

        /// <summary>
        /// 15 - ALIQ_COFINS N (8) OC/OP Alíquota da COFINS (em reais)
        /// </summary>
        decimal? ALIQ_COFINS_QUANT { get; set; }

        /// <summary>
        /// 16 - VL_COFINS N - - OC Valor da COFINS
        /// </summary>
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// 17 - COD_CTA C - N Código da Conta Analítica Contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }

        /// <summary>
        /// 18 - INFO_COMPL C – N Informação complementar
        /// </summary>
        string INFO_COMPL { get; set; }
    }
}
